/*
 * Starts the Level2 win sequence when a collider tagged "Blue Ball" enters this trigger, fetching
 * the Level2 component each time.
 */
using UnityEngine;

public class WinScript : MonoBehaviour
{
    public GameObject level2Controller;

    private Level2 level2;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Blue Ball")
        {
            Debug.Log("check");
            level2 = level2Controller.GetComponent<Level2>();
            level2.isWin = true;
            StartCoroutine(level2.HowToWin());
        }
    }
}
