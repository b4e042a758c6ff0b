/*
 * Controls the third level, where something must be dropped into the cup. The level has no trigger
 * of its own. A cup script counts down three seconds while an object stays inside, then sets isWin
 * and starts HowToWin. That countdown runs on the same clock, so star times subtract 3 s before
 * they are compared with the thresholds. Start, pausing, hints and scene changes work as in the
 * other levels, through the shared GameManagers pause flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level3 : MonoBehaviour
{
    public GameObject winPanel;
    public GameObject pausePanel;
    public GameObject requestPanel;
    public GameObject hintPanel;

    public Button pauseButton;

    public GameObject star1, star2, star3;
    public Animator star1Anim, star2Anim, star3Anim;
    public Animator winPanelAnim;

    public Text requestText;
    public Text timeText;
    public Text hintText;
    public Text countDownText;

    public float timeCount;

    [SerializeField]
    public float timeCheck, threeStarTime = 5f, twoStarTime = 7f;

    public bool isWin;

    int nextLevel;
    int winStar;

    void Start()
    {
        // Index 2; GoToNextLevel loads "Level" + 3, the scene of the fourth level.
        GameManagers.instance.currentLevel = 2;
        nextLevel = GameManagers.instance.currentLevel + 1;

        hintText.text = requestText.text = "Drop something  into the cup!";

        Invoke("ShowRequestWhenGameStart", 0.25f);
        // Play is paused from 0.25 s to 2 s, so the timer starts after the request hides.
        Invoke("HideRequestWhenGameStart", 2.0f);
    }

    /// <summary>
    /// Public for the cup script, which sets isWin before starting it.
    /// </summary>
    public IEnumerator HowToWin()
    {
        if (isWin == true)
        {
            pauseButton.gameObject.SetActive(false);
            winPanel.SetActive(true);
            winPanelAnim.Play("FadeIn");

            yield return new WaitForSeconds(1.0f);

            // Removes the 3 s countdown. A win at 9.5 s counts as 6.5 and earns two stars; a win
            // at 7.9 s counts as 4.9 and earns three.
            if (timeCount - 3 < threeStarTime)
            {
                winStar = 3;
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);

                star1Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.25f);
                star3Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.5f);
                star2Anim.Play("Star2FadeIn");
            }
            else if (timeCount - 3 >= threeStarTime && timeCount - 3 < twoStarTime)
            {
                winStar = 2;
                star1.SetActive(true);
                star3.SetActive(true);

                star1Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.25f);
                star3Anim.Play("FadeIn");
            }
            else if (timeCount - 3 >= twoStarTime)
            {
                winStar = 1;
                star1.SetActive(true);

                star1Anim.Play("FadeIn");
            }

            // Saves the best star count for index 2 and unlocks index 3.
            GameManagers.instance.SaveGameData(winStar);
        }
    }

    void Update()
    {
        if (GameManagers.instance.isGamePause)
        {
            return;
        }

        // isWin stops the timer once the countdown ends. The game is not paused on this path.
        if (!isWin)
        {
            timeCount += Time.deltaTime;
            // Shows whole seconds, rounded, and still includes the countdown time.
            timeText.text = "Time: " + timeCount.ToString("f0");
        }
    }

    public void ShowRequestWhenGameStart()
    {
        GameManagers.instance.isGamePause = true;
        pauseButton.interactable = false;

        requestPanel.SetActive(true);
    }

    public void HideRequestWhenGameStart()
    {
        GameManagers.instance.isGamePause = false;
        pauseButton.interactable = true;

        requestPanel.SetActive(false);
    }

    public void TogglePausePanel()
    {
        // The same button toggles the pause panel and the pause flag together.
        GameManagers.instance.isGamePause = !GameManagers.instance.isGamePause;
        pausePanel.SetActive(!pausePanel.activeSelf);
    }

    public void RestartLevel()
    {
        // Reloading gives a new controller, with the timer back at zero.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ShowHint()
    {
        pausePanel.SetActive(false);
        hintPanel.SetActive(true);
    }

    public void HideHint()
    {
        if (GameManagers.instance.isGamePause)
        {
            // Resumes play, because the pause panel was closed when the hint opened.
            GameManagers.instance.isGamePause = false;
        }

        hintPanel.SetActive(false);
    }

    public void GoToLevelScene()
    {
        SceneManager.LoadScene("LevelMenu");
    }

    public void GoToNextLevel()
    {
        // Loads the scene Level3.
        SceneManager.LoadScene("Level" + nextLevel);
    }
}
