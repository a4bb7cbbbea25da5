/*
 * While any touch is down, casts a ray from the mouse position and calls
 * Puzzle.instance.OpenPuzzle when the ray hits an object named "Skip_Icon".
 */
using UnityEngine;

public class Skip : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit))
			{
				Debug.Log (hit.transform.name);
				if (hit.transform.name == "Skip_Icon")
				{
					Puzzle.instance.OpenPuzzle ();
				}
			}
		}
	}
}
