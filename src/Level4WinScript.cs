/*
 * Plays the particle effect and starts the Level4 win sequence each time an object tagged "Red
 * Ball" collides with this one.
 */
using UnityEngine;

public class Level4WinScript : MonoBehaviour
{
    public Level4 level4Controller;
    public ParticleSystem particle;

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Red Ball")
        {
            particle.Play();
            level4Controller.isWin = true;
            StartCoroutine(level4Controller.HowToWin());
        }
    }
}
