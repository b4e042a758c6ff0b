using UnityEngine;

/// <summary>
/// Raises the Level2 win when the blue ball reaches this trigger.
/// </summary>
public class WinScript : MonoBehaviour
{
    public GameObject level2Controller;

    private Level2 go;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Blue Ball")
        {
            Debug.Log("check");
            // Sets isWin before starting HowToWin, which does nothing while isWin is false.
            go = level2Controller.GetComponent<Level2>();
            go.isWin = true;
            StartCoroutine(go.HowToWin());
        }
    }
}
