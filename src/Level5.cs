/*
 * Runs one timed level: it shows the goal briefly, counts play time while the shared pause flag on
 * GameManagers is clear, and on a win awards one to three stars by elapsed time and saves them. A
 * win comes from this object's own trigger or from a separate win script that sets isWin and
 * starts HowToWin, and either way Update stops counting. The other public methods are UI handlers
 * for pause, hint, restart and scene changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level5 : MonoBehaviour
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

    /// <summary>
    /// Scene number used by GoToNextLevel, set once in Start from currentLevel.
    /// </summary>
    int nextLevel;
    int winStar;

    /// <summary>
    /// A time below 5 s gives three stars, below 7 s two, and anything else one.
    /// </summary>
    public float threeStarTime = 5;
    public float twoStarTime = 7;
    void Start()
    {
        // currentLevel 4 gives nextLevel 5, so GoToNextLevel loads the scene named "Level5".
        GameManagers.instance.currentLevel = 4;
        nextLevel = GameManagers.instance.currentLevel + 1;
        hintText.text = requestText.text = "Move Blue Ball to Black Ball !";

        // The timer runs for about 0.25 s before the request panel pauses it, and it resumes at 2
        // s.
        Invoke("ShowRequestWhenGameStart", 0.25f);
        Invoke("HideRequestWhenGameStart", 2f);
    }

    /// <summary>
    /// Any collider entering counts as a win here, since there is no tag check; setting the pause
    /// flag freezes the timer in Update.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        isWin = true;
        GameManagers.instance.isGamePause = true;
        pauseButton.interactable = false;
        StartCoroutine(HowToWin());
    }

    public IEnumerator HowToWin()
    {
        if (isWin)
        {
            pauseButton.gameObject.SetActive(false);
            winPanel.SetActive(true);
            winPanelAnim.Play("FadeIn");
            yield return new WaitForSeconds(1f);
            // Example: a timeCount of 6.2 fails this test and takes the two-star branch.
            if (timeCount < threeStarTime)
            {
                winStar = 3;
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                // Stars appear left, then right, then middle, and the middle one plays its own
                // clip.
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
            // This save runs only after the star waits, about 1.75 s after the win in the
            // three-star case.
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
			// f0 rounds to whole seconds, so 4.6 shows as 5 yet still earns three stars.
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
        // The flag and the panel are flipped separately, so they stay matched only if they matched
        // before.
        GameManagers.instance.isGamePause = !GameManagers.instance.isGamePause;
        pausePanel.SetActive(!pausePanel.activeSelf);
    }

    public void RestartLevel()
    {
        // Reloading the scene resets every field of this component, including timeCount.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ShowHint()
    {
        // The pause flag stays as it was while the hint is open.
        pausePanel.SetActive(false);
        hintPanel.SetActive(true);
    }

    public void HideHint()
    {
        // Closing the hint clears the pause flag, so play resumes instead of returning to the
        // pause panel.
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
        SceneManager.LoadScene("Level" + nextLevel);
    }
}
