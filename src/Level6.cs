/*
 * Runs a timed level that shows its goal, counts play time while the shared pause flag is clear,
 * and awards and saves one to three stars once a separate win script sets isWin and starts
 * HowToWin. Start schedules the request panel, which pauses the game from 0.25 s to 2 s. The other
 * public methods handle pause, hint, restart and scene changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level6 : MonoBehaviour
{
    public GameObject winPanel;
    public GameObject pausePanel;
    public GameObject requestPanel;
    public GameObject hintPanel;
    public Button pauseButton;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Animator star1Anim;
    public Animator star2Anim;
    public Animator star3Anim;
    public Animator winPanelAnim;
    public Text requestText;
    public Text timeText;
    public Text hintText;
	public float timeCount;
	[SerializeField]
	public float timeCheck;
	public bool isWin = false;

    int nextLevel;
    int winStar;

    /// <summary>
    /// A time below 5 s earns three stars, below 7 s two, and otherwise one.
    /// </summary>
    public float threeStarTime = 5;
    public float twoStarTime = 7;
    void Start()
    {
        // currentLevel 5 gives nextLevel 6, so GoToNextLevel loads the scene named "Level6".
        GameManagers.instance.currentLevel = 5;
        nextLevel = GameManagers.instance.currentLevel + 1;
        hintText.text = requestText.text = "Make Blue Ball into the Cup !";

        // The timer counts for roughly 0.25 s before the request panel pauses it.
        Invoke("ShowRequestWhenGameStart", 0.25f);
        Invoke("HideRequestWhenGameStart", 2f);
    }

    public IEnumerator HowToWin()
    {
        if (isWin)
        {
            pauseButton.gameObject.SetActive(false);
            winPanel.SetActive(true);
            winPanelAnim.Play("FadeIn");
            yield return new WaitForSeconds(1f);
            // Example: a timeCount of 4.6 is under 5, which gives three stars.
            if (timeCount < threeStarTime)
            {
                winStar = 3;
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                // Stars fade in left, then right, then middle after 0.75 s in total.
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
            // This save runs after the star animations have been started, not at the moment of
            // winning.
            GameManagers.instance.SaveGameData(winStar);
        }
    }
	void Update()
	{
        if (GameManagers.instance.isGamePause)
        {
            return;
        }

		if (isWin == false) {
			timeCount += Time.deltaTime;
			// The display rounds to whole seconds, but the star thresholds compare the unrounded
			// value.
			timeText.text = "Time: " + timeCount.ToString ("f0");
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
        // The flag and the panel are flipped independently and stay matched only if they matched
        // before.
        GameManagers.instance.isGamePause = !GameManagers.instance.isGamePause;
        pausePanel.SetActive(!pausePanel.activeSelf);
    }

    public void RestartLevel()
    {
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
            // Closing the hint resumes play even if it was opened from the pause panel.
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
        SceneManager.LoadScene("Level" + nextLevel);

    }
}
