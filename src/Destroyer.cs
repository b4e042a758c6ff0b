using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        // Anything tagged "Cup" survives. Every other collider is removed 2 s after entering.
        if (other.tag != "Cup")
        {
            Destroy(other, 2);
        }

    }
}
