/*
 * Once spawn is called, rotates the object by RotateStep degrees about z every RotateInterval
 * seconds, without end.
 */
using UnityEngine;

public class RotateInfinity : MonoBehaviour {
	
	public float RotateInterval = 0.5f;
	public float RotateStep = 0.1f;
	
	void spawn()
	{		
		InvokeRepeating("rotate", RotateInterval,RotateInterval);		
	}	
	
	void rotate()
	{

		transform.Rotate(new Vector3(0,0,RotateStep));
	}
}
