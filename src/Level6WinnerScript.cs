/*
 * Starts go6's win sequence when a collider tagged "Blue Ball" enters this trigger.
 */
using UnityEngine;

public class Level6WinnerScript : MonoBehaviour {

    public Level6 go6;

    void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Blue Ball") {
			go6.isWin = true;
			StartCoroutine (go6.HowToWin ());
		} 
	}
}
