/*
 * Runs one level: it shows the task on the request panel, counts play time, and on a win shows the
 * win panel, awards one to three stars by time and saves them. The shared
 * GameManagers.instance.isGamePause flag ties the parts together. It is set while the request,
 * pause or win panel is up, and Update stops the timer while it is set. Here a win starts when any
 * collider enters this object's trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level1 : MonoBehaviour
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

    public float timeCount;

    [SerializeField]
    public float timeCheck, threeStarTime = 5f, twoStarTime = 7f;

    public bool isWin;

    int nextLevel;
    int winStar;

    /// <summary>
    /// currentLevel must be set here before any win, since SaveGameData records stars under it.
    /// </summary>
    void Start()
    {
        GameManagers.instance.currentLevel = 0;
        // Scene names carry the zero-based index, this one being "Level0", so "Level" + nextLevel
        // loads the scene after this one.
        nextLevel = GameManagers.instance.currentLevel + 1;

        hintText.text = requestText.text = "Draw something on the Screen!";

        // The request shows at 0.25 s and hides at 2 s. The game is paused while it is up, so that
        // time is not counted.
        Invoke("ShowRequestWhenGameStart", 0.25f);
        Invoke("HideRequestWhenGameStart", 2.0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Setting isWin stops the timer in Update, which fixes timeCount for the star check.
        isWin = true;
        GameManagers.instance.isGamePause = true;

        pauseButton.interactable = false;

        StartCoroutine(HowToWin());
    }

    IEnumerator HowToWin()
    {
        if(isWin == true)
        {
            pauseButton.gameObject.SetActive(false);
            winPanel.SetActive(true);            
            winPanelAnim.Play("FadeIn");

            // Lets the win panel fade in before any star appears.
            yield return new WaitForSeconds(1.0f);

            // Under 5 seconds gives three stars and under 7 gives two; exactly 5 gives two and
            // exactly 7 gives one.
            if (timeCount < threeStarTime)
            {
                winStar = 3;
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);

                // The three fades are staggered over 0.75 s, and only then does the save below
                // run.
                star1Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.25f);
                star3Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.5f);
                star2Anim.Play("Star2FadeIn");
            }
            else if (timeCount >= threeStarTime && timeCount < twoStarTime)
            {
                winStar = 2;
                star1.SetActive(true);
                star3.SetActive(true);

                star1Anim.Play("FadeIn");
                yield return new WaitForSeconds(0.25f);
                star3Anim.Play("FadeIn");
            }
            else if (timeCount >= twoStarTime)
            {
                winStar = 1;
                star1.SetActive(true);

                star1Anim.Play("FadeIn");
            }

            // Runs after the star animations, so leaving the scene before then saves nothing for
            // this win.
            GameManagers.instance.SaveGameData(winStar);
        }
    }

    void Update()
    {
        if (GameManagers.instance.isGamePause)
        {
            return;
        }

        if (!isWin)
        {
            timeCount += Time.deltaTime;
            // f0 rounds to whole seconds. A time of 4.6 shows as 5 yet still earns three stars,
            // since 4.6 < 5.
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
        // The same button pauses and resumes, showing the pause panel while paused.
        GameManagers.instance.isGamePause = !GameManagers.instance.isGamePause;
        pausePanel.SetActive(!pausePanel.activeSelf);
    }

    public void RestartLevel()
    {
        // Reloading the active scene builds a new controller, so timeCount and isWin start again
        // from zero.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ShowHint()
    {
        // Opened from the pause panel; the game stays paused until HideHint.
        pausePanel.SetActive(false);
        hintPanel.SetActive(true);
    }

    public void HideHint()
    {
        // Resumes play straight from the hint, since ShowHint already closed the pause panel.
        if (GameManagers.instance.isGamePause)
        {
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
        // With nextLevel 1 this loads the scene named Level1.
        SceneManager.LoadScene("Level" + nextLevel);
    }
}
