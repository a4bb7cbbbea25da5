/*
 * Each frame sets this object's z position to minus the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour
{
    public Slider rotationSlider;

	void Start ()
    {
	
	}

	void Update ()
    {
        transform.position = new Vector3(0, 0, (-rotationSlider.value));
    }
}
