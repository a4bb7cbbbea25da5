/*
 * While RotateOn is set and exactly two fingers touch, turns this object about its own up axis
 * using the horizontal "Mouse X" axis.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public bool RotateOn;

    void Update ()
    {
	    if (RotateOn == true)
	    {
            if (Input.touchCount == 2)
            {
                DragRotate();
            }
	    }
	}

    void DragRotate()
    {
        float Rotatespeed = 100f;
        // 100 times Deg2Rad is about 1.75, so one unit of "Mouse X" turns about 1.75 degrees, in
        // the opposite direction.
        float rotY = Input.GetAxis("Mouse X") * Rotatespeed * Mathf.Deg2Rad;
        transform.Rotate(Vector3.up, -rotY);
    }
}
