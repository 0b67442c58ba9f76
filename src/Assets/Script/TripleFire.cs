using UnityEngine;

public class TripleFire : MonoBehaviour {

	public Transform Shot;
	float lastShot;	

	//rate of fire
	float fireRate = 0.2f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		lastShot += Time.deltaTime;
		
		// Every 0.2 seconds, fires three shots with directions (0,1), (0.5,1) and (-0.5,1).
		// Resetting to 0 drops any overshoot.
		if(lastShot >= fireRate) {

			//get our object size
			Vector3 objectSize = this.GetComponent<Renderer>().bounds.size;

			//a quick and dirty way to spawn the shot out of our sprite (instead of inside of it)
			var newShot = Transform.Instantiate(Shot);
			newShot.parent = transform.parent;
			// Half the renderer height above centre puts the shot at the sprite's top edge.
			newShot.position = new Vector3(transform.position.x, transform.position.y + (objectSize.y/2), transform.position.z);
			newShot.GetComponent<Move>().direction = new Vector2(0f, 1f);

			var shot = newShot.GetComponent<Shot>();
			// Marks these as player shots.
			shot.isEnemy = false;

			lastShot = 0;

			//left
			var newShotLeft = Transform.Instantiate(Shot);
			newShotLeft.parent = transform.parent;
			newShotLeft.position = new Vector3(transform.position.x, transform.position.y + (objectSize.y/2), transform.position.z);
			newShotLeft.GetComponent<Move>().direction = new Vector2(0.5f, 1f);

			var shotLeft = newShotLeft.GetComponent<Shot>();
			shotLeft.isEnemy = false;

			//right
			var newShotRight = Transform.Instantiate(Shot);
			newShotRight.parent = transform.parent;
			newShotRight.position = new Vector3(transform.position.x, transform.position.y + (objectSize.y/2), transform.position.z);
			newShotRight.GetComponent<Move>().direction = new Vector2(-0.5f, 1f);

			var shotRight = newShotRight.GetComponent<Shot>();
			shotRight.isEnemy = false;

		}
	}
}
