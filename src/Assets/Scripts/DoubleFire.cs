using UnityEngine;

public class DoubleFire : MonoBehaviour {

	public Transform Shot;
	
	private float lastShot;
	private float fireRate = .2f;

	/* Use this for initialization */
	void Start () {

	}

	/* Update is called once per frame */
	void Update () {
		// lastShot counts seconds since the last volley. Once it reaches fireRate (0.2 s), two
		// shots spawn and the timer goes back to zero.
		lastShot += Time.deltaTime;
		if (lastShot >= fireRate) {

			/* Get information about the spaceship's dimension and position*/
			Vector3 spaceShipSize = GetComponent<Renderer>().bounds.size;

			/* Create the Left Shot */
			Transform Shot1 = Instantiate(Shot) as Transform;
			Shot1.parent = transform.parent;
			// The left shot starts 0.2 units left of centre and half the ship's rendered height
			// up, so it leaves from the ship's top edge.
			Shot1.position = new Vector3(transform.position.x - .2f, transform.position.y + (spaceShipSize.y / 2), transform.position.z);
			Move moveInfo1 = Shot1.GetComponent<Move>();
			moveInfo1.direction = new Vector2(0, 1);
			
			Shot shotInfo1 = Shot1.GetComponent<Shot>();
			shotInfo1.isEnemy = false;

			/* Create the Right Shot */
			Transform Shot2 = Instantiate(Shot) as Transform;
			Shot2.parent = transform.parent;
			Shot2.position = new Vector3(transform.position.x + .2f, transform.position.y + (spaceShipSize.y / 2), transform.position.z);
			Move moveInfo2 = Shot2.GetComponent<Move>();
			moveInfo2.direction = new Vector2(0, 1);
			
			Shot shotInfo2 = Shot2.GetComponent<Shot>();
			shotInfo2.isEnemy = false;
			

			lastShot = 0;
		}
	
	}
}
