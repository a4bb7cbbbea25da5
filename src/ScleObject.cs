/*
 * Pinch to scale. When the second touch begins, it records the distance between the first two
 * touches and the current scale. While that touch continues, it scales by the current distance
 * divided by the recorded one.
 */
using UnityEngine;

public class ScleObject : MonoBehaviour
{
	private float initialFingersDistance;
	private Vector3 initialScale;
    public bool ScaleOn = true;
	
	void Update ()
	{
        if (ScaleOn == true)
        {
            int i = 0;

        foreach (Touch touch in Input.touches)
        {
            i++;
		// Only the second touch in the list acts, and with more fingers the distance still uses
		// touches 0 and 1. For example, 200 px at the start and 300 px now gives 1.5 times the
		// recorded scale.
		if(i == 2) {
			if(touch.phase == TouchPhase.Began) {
				initialFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
				initialScale = transform.localScale;
			} else {
				var currentFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                var scaleFactor = currentFingersDistance / initialFingersDistance;
				transform.localScale = initialScale * scaleFactor;
			}
		}
    }
        }
	}
}
