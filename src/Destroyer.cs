using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        // Anything tagged "Cup" survives. Every other object is removed 2 s after entering.
        if (other.tag != "Cup")
        {
            Destroy(other.gameObject, 2);
        }

    }
}
