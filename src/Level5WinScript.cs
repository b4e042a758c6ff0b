/*
 * Starts go5's win sequence when a collider tagged "Blue Ball" enters this trigger.
 */
using UnityEngine;

public class Level5WinScript : MonoBehaviour {

    public Level5 go5;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Blue Ball") {
			go5.isWin = true;
			StartCoroutine (go5.HowToWin ());
		} 
	}
}
