/*
 * Drives a Rigidbody2D at a constant velocity: Update scales speed by direction on each axis, and
 * FixedUpdate applies that velocity. When AutoRotate is set, the sprite is also turned to face
 * direction.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	private Vector2 movement;
	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(1, 0);
	public bool AutoRotate = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		movement = new Vector2(
			speed.x * direction.x,
			speed.y * direction.y);

		if(AutoRotate)
		{
			Vector3 rot = this.transform.localRotation.eulerAngles;
			// Subtracting 90° makes direction (0,1) give 0° and direction (1,0) give -90°.
			float angle = ((Mathf.Atan2(direction.y,direction.x) - Mathf.Deg2Rad * 90) * Mathf.Rad2Deg);
			rot.z = angle;
			this.transform.eulerAngles = rot;
		}
	}

	void FixedUpdate()
	{
		GetComponent<Rigidbody2D>().velocity = movement;
	}
}
