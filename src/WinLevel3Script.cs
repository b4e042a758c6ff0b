using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down from 3 while something stays in the cup, then raises the Level3 win.
/// </summary>
public class WinLevel3Script : MonoBehaviour
{
    public Text countdownText;
    public float countdownTime = 3f;

    public GameObject level3Controller;

    bool isSomethingInCup;
    // The countdown under way, null while none is.
    Coroutine countdown;

    // Use this for initialization
    void Start()
    {
        // Text starts at 3 before the first countdown runs.
        countdownText.text = 3 + "";
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        isSomethingInCup = true;
        
    }

    void OnTriggerStay2D(Collider2D other)
    {
        isSomethingInCup = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        isSomethingInCup = false;
        countdownText.gameObject.SetActive(false);
        // Leaving stops the countdown under way, so it cannot win later.
        if (countdown != null)
        {
            StopCoroutine(countdown);
            countdown = null;
        }
        countdownTime = 1f;

    }

    // Update is called once per frame
    void Update()
    {       
        // One countdown at a time; it starts again only after something has left the cup.
        if (isSomethingInCup == true && countdown == null)
        {
            countdownText.gameObject.SetActive(true);
            countdown = StartCoroutine(waitTime());
        }    
    }

    IEnumerator waitTime()
    {
        countdownText.text = 3 + "";

        yield return new WaitForSeconds(1.0f);

        countdownText.text = 2 + "";

        yield return new WaitForSeconds(1.0f);

        countdownText.text = 1 + "";

        yield return new WaitForSeconds(1.0f);

        countdownText.text = 0 + "";

        countdownTime = 0f;

        yield return new WaitForSeconds(0.25f);

        // The win only fires when no exit has reset countdownTime during the last quarter second.
        if(countdownTime == 0f)
        {
            
            countdownText.gameObject.SetActive(false);
            level3Controller.GetComponent<Level3>().isWin = true;

            StartCoroutine(level3Controller.GetComponent<Level3>().HowToWin());
        }
    }
}
