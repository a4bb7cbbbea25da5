/*
 * Hides two images at start. When any collider enters this trigger, it shows both images and
 * destroys the entering object.
 */
using UnityEngine;

public class Success : MonoBehaviour
{
	public GameObject colorImage;
    public GameObject SuccessImage;

    void Start ()
    {
		colorImage.SetActive (false);
        SuccessImage.SetActive(false);
    }

    void Update ()
    {
			
    }

    void OnTriggerEnter (Collider other)
    {
		colorImage.SetActive (true);
        SuccessImage.SetActive(true);
        // The object that entered is destroyed, so the images remain shown until something hides
        // them again.
        Destroy(other.gameObject);
    }
}
