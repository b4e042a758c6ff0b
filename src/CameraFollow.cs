/*
 * Keeps the camera at an offset from a target, easing toward it each physics step and always
 * facing it. The arrow keys, or a horizontal mouse drag longer than swipeResistance pixels, turn
 * the offset a quarter circle about the vertical axis. The camera therefore orbits the target in
 * 90 degree steps while keeping its height and distance.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform lookAt;

    private Vector3 offset;
    private Vector3 desiredPos;

    private Vector2 touchPosition;

    private float swipeResistance = 200f;
    private float smoothSpeed = 7f;
    private float distance = 5f;
    private float offsetY = 3f;

    private void Start()
    {
        offset = new Vector3(0, offsetY, -1 * distance);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SlideCamera(true);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SlideCamera(false);
        }

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            touchPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            // Start x minus end x. Dragging from 600 to 350 gives 250, which is over 200, so the
            // view turns as it does for the left arrow.
            float delta = touchPosition.x - Input.mousePosition.x;
            Debug.Log(delta + "");
            if (Mathf.Abs(delta) > swipeResistance)
            {
                if (delta > 0)
                {
                    SlideCamera(true);
                }
                else
                {
                    SlideCamera(false);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        desiredPos = lookAt.position + offset;

        transform.position = Vector3.Lerp(transform.position, desiredPos, smoothSpeed * Time.deltaTime);
        transform.LookAt(lookAt);
    }

    private void SlideCamera(bool left)
    {
        if(left)
        {
            // Rotating the start offset (0, 3, -5) gives (-5, 3, 0). Four turns in one direction
            // return it to the start.
            offset = Quaternion.Euler(0, 90, 0) * offset;
        }
        else
        {
            offset = Quaternion.Euler(0, -90, 0) * offset;
        }
    }
}
