/*
 * Runs one level's timer, UI panels and star rating. Start records the level index, then Invokes
 * the request panel at 0.25 s, which pauses play, and hides it at 2 s, which resumes play. Update
 * counts elapsed seconds only while play is neither paused nor won. HowToWin, started by
 * Level7Win, turns that time into one to three stars and saves them. The pause, hint and
 * navigation methods are button handlers that share the global pause flag with Update and with the
 * drawing code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level7 : MonoBehaviour {

	//winPanel
	public GameObject winPanel;
	//pausePanel
	public GameObject pausePanel;
	//requestPanel
	public GameObject requestPanel;
	//hintPanel
	public GameObject hintPanel;
	//pause button
	public Button pauseButton;
	//winPanel star
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	//window star animator
	public Animator star1Anim;
	public Animator star2Anim;
	public Animator star3Anim;
	public Animator winPanelAnim;
	//request fill
	public Text requestText;
	//time text
	public Text timeText;
	public Text hintText;
	//time elapsed
	public float timeCount;
	[SerializeField]
	public float timeCheck;
	/// <summary>
	/// Rating thresholds in seconds: under 5 earns three stars, 5 up to 7 earns two, and 7 or more
	/// earns one.
	/// </summary>
	public float threeStarTime = 5;
	public float twoStarTime = 7;
	//check condition win
	public bool isWin;
	//level ++ -> nextLevel
	int nextLevel;
	//star count to save
	int winStar;


	void Start()
	{
		// Level indexes are zero-based, so this level is 6 and GoToNextLevel loads scene "Level7".
		GameManagers.instance.currentLevel = 6;
		nextLevel = GameManagers.instance.currentLevel + 1;
		//set hint text and request text
		hintText.text = requestText.text = "Make the Cup drop on the ground !";
		//show requestPanel, then hide it when game is active
		Invoke("ShowRequestWhenGameStart", 0.25f);
		Invoke("HideRequestWhenGameStart", 2f);
	}

	public IEnumerator HowToWin()
	{
		if(isWin)
		{
			pauseButton.gameObject.SetActive(false);
			winPanel.SetActive(true);
			winPanelAnim.Play("FadeIn");
			// Once isWin is set, timeCount stops growing, so the rating uses the time at the
			// moment of the win.
			yield return new WaitForSeconds(1f);
			// A win at 6.2 s fails this test and takes the next branch, giving 2 stars.
			if (timeCount < threeStarTime) {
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
			else if(timeCount >= threeStarTime && timeCount < twoStarTime)
			{
				winStar = 2;
				star1.SetActive(true);
				star3.SetActive(true);
				star1Anim.Play("FadeIn");
				yield return new WaitForSeconds(0.25f);
				star3Anim.Play("FadeIn");
			}
			else if(timeCount >= twoStarTime)
			{
				winStar = 1;
				star1.SetActive(true);
				star1Anim.Play("FadeIn");
			}
			//save game..
			GameManagers.instance.SaveGameData(winStar);
		}
	}

	void Update()
	{
		if (GameManagers.instance.isGamePause) {
			return;
		}

		if(!isWin)
		{
			timeCount += Time.deltaTime;
			// The f0 format rounds to whole seconds, so 4.6 shows as 5 while it still earns three
			// stars.
			timeText.text = "Time: " + timeCount.ToString("f0");
		}
	}

	//Function ShowRequestWhenGameStart - HideRequestWhenGameStart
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
		// The pause flag is left as it is, so play stays stopped until HideHint clears it.
		hintPanel.SetActive(true);
	}
	public void HideHint()
	{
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
