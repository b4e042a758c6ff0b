using UnityEngine;

public class Level8Win : MonoBehaviour
{
    public Level8 go8;
    //check condition win level 08
    void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider tagged Ground entering this trigger counts as the level 8 win.
        if (other.tag == "Ground")
        {
            go8.isWin = true;
            StartCoroutine(go8.HowToWin());
        }
    }
}
