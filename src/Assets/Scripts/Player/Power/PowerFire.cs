/*
 * Replaces normal firing during a power-up. Every fireRate seconds it spawns Shot at the top edge
 * of its renderer, shares its parent, and sends it straight up as a non-enemy shot.
 */
using UnityEngine;

public class PowerFire : MonoBehaviour {

	public Transform Shot;
	private float fireRate = 0.2f;
	private float lastShot;
	private Vector2 direction = new Vector2(0, 1);
	private bool isEnemy;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		lastShot += Time.deltaTime;
		if(lastShot >= fireRate)
		{
			Vector3 spaceShipSize = GetComponent<Renderer>().bounds.size;

			Transform shotTransform = (Transform) Instantiate(Shot);
			shotTransform.parent = transform.parent;
			shotTransform.position = new Vector3(
				transform.position.x,
				transform.position.y + spaceShipSize.y / 2,
				transform.position.z);
			Move move = shotTransform.GetComponent<Move>();
			move.direction = this.direction;
			Shot shotScript = shotTransform.GetComponent<Shot>();
			shotScript.isEnemy = this.isEnemy;

			// Resetting to 0 drops any excess time, so at most one shot is fired per frame.
			lastShot = 0;
		}
	}
}
