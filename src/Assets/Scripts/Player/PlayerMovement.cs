/*
 * Moves the object by dragging. While Fire1 is held, the pointer's world-space movement since the
 * last frame is added to the position, which is then clamped to the main camera's view. A new
 * press only records the pointer position, and nothing moves while time is frozen.
 */
using UnityEngine;
using System;

public class PlayerMovement : MonoBehaviour {

	private const float EPSILON = 0.001f;
	private bool firstTouch;
	private Vector3 previousMousePosition;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
	{

		if (Input.GetButton("Fire1"))
		{
			if (firstTouch)
			{
				firstTouch = false;
				previousMousePosition = Input.mousePosition;
			}
			else
			{
				// While timeScale is near 0 the stored pointer position is not updated, so on
				// resume the whole pointer movement made during the pause is applied in one step.
				if (Math.Abs(Time.timeScale) < EPSILON)
				{
					return;
				}

				if (previousMousePosition != Input.mousePosition)
				{
					Vector2 touchDeltaPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) - 
						Camera.main.ScreenToWorldPoint(previousMousePosition);
					previousMousePosition = Input.mousePosition;
					transform.Translate(new Vector3(touchDeltaPosition.x, touchDeltaPosition.y, 0));
					
					
					float cameraDistance = (transform.position - Camera.main.transform.position).z;
					
					// Viewport (0,0) gives the bottom-left world corner at the object's depth,
					// (1,0) the right edge and (0,1) the top edge.
					float xMin = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance)).x;
					float xMax = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, cameraDistance)).x;
					float yMin = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance)).y;
					float yMax = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, cameraDistance)).y;
					
					transform.position = new Vector3(
						Mathf.Clamp(transform.position.x, xMin, xMax), 
						Mathf.Clamp(transform.position.y, yMin, yMax), 
						transform.position.z);
				}
			}
		}
		else
		{
			firstTouch = true;
		}

	}
}
