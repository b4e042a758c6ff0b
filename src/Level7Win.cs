/*
 * Marks the level won and starts its rating coroutine when this trigger touches an object tagged
 * Ground.
 */
using UnityEngine;

public class Level7Win : MonoBehaviour
{
    public Level7 go7;
    //check condition win level 07
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ground")
        {
            go7.isWin = true;
            StartCoroutine(go7.HowToWin());
        }
    }
}
