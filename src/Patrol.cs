/*
 * Moves this object through wayPoints in order, at a speed equal to Main's x scale per second.
 * After the last point it jumps back to the first point.
 */
using UnityEngine;

public class Patrol : MonoBehaviour
{
	public Transform [] wayPoints;
	public float moveSpeed;
	public Transform Main;

	int currentPoint;

	void Start ()
	{
		transform.position = wayPoints [0].position;
		currentPoint = 0;

	}

	void Update ()
	{
		moveSpeed = Main.localScale.x;
		// The index advances only on an exact position match, which MoveTowards returns once the
		// target is within one step.
		if(transform.position == wayPoints [currentPoint].position)
		{
			currentPoint++;
		}

		// Past the last point, the index wraps and the object teleports to point 0 instead of
		// travelling back.
		if (currentPoint >= wayPoints.Length)
		{
			currentPoint = 0;
			transform.position = wayPoints [0].position;
		}

		transform.position = Vector3.MoveTowards (transform.position, wayPoints [currentPoint].position, moveSpeed * Time.deltaTime);
	}
}
