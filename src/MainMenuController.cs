/*
 * Handles main-menu buttons: loading the level menu, opening store pages, quitting, and sliding
 * the settings panel in or out by animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public GameObject settingsPanel;
    public Animator settingPanelAnim;

    /// <summary>
    /// Tracks whether the settings panel is off-screen; it changes only after a slide finishes.
    /// </summary>
    private bool hidden;
    /// <summary>
    /// Blocks further toggles while a slide animation runs.
    /// </summary>
    private bool isSettingBtnCanTouch;

    // Use this for initialization
    void Start ()
    {
        hidden = true;
        isSettingBtnCanTouch = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    //Function ShowSettingPanel
    public void ShowSettingPanel()
    {
        StartCoroutine(ShowPanel());
    }

    /// <summary>
    /// Clicks during the 1.2 s slide are ignored, and hidden flips only after the wait, so accepted
    /// clicks alternate between SlideIn and SlideOut.
    /// </summary>
    IEnumerator ShowPanel()
    {
        if (hidden)
        {
            if (isSettingBtnCanTouch)
            {
                isSettingBtnCanTouch = false;
                settingPanelAnim.Play("SlideIn");
                yield return new WaitForSeconds(1.2f);
                isSettingBtnCanTouch = true;
                hidden = false;
            }
        }
        else
        {
            if (isSettingBtnCanTouch)
            {
                isSettingBtnCanTouch = false;
                settingPanelAnim.Play("SlideOut");
                yield return new WaitForSeconds(1.2f);
                isSettingBtnCanTouch = true;
                hidden = true;
            }
        }
    }

    //button OnClick...
    public void GoToLevelMenu()
    {
        SceneManager.LoadScene("LevelMenu");
    }
    public void GoToCHPlay()
    {
        Application.OpenURL("https://play.google.com/store/search?q=sampledev");
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=APP_PACKAGE_ID");
    }
}
