using UnityEngine;

/// <summary>
/// Spawns the particle prefab where a red or blue ball hits this object.
/// </summary>
public class BallScript : MonoBehaviour
{
    public GameObject particle;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Contacts with anything not tagged as one of the two balls are ignored.
        if(other.gameObject.tag == "Red Ball" || other.gameObject.tag == "Blue Ball")
        {
            Instantiate(particle, other.transform.position, Quaternion.identity);
        }
    }
}
