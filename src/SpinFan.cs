/*
 * Spins this object each frame at Speed degrees per second about each enabled local axis. Zopp
 * turns about z the other way, so Z and Zopp together cancel out.
 */
using UnityEngine;

public class SpinFan : MonoBehaviour
{
    public int Speed;
	public bool  X, Y, Z, Zopp;

	void Start ()
	{
	
	}

	void Update ()
	{
		if (X == true) {
			transform.Rotate(Time.deltaTime * Speed,0,0);
		}
		if (Y == true) {
			transform.Rotate(0,Time.deltaTime * Speed,0);
		}
		if(Z == true) {
			transform.Rotate(0,0,Time.deltaTime * Speed);
		}
		if(Zopp == true) {
			transform.Rotate(0,0,-(Time.deltaTime * Speed));
		}
	}
}
