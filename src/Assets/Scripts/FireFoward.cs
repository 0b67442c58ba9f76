/*
 * Fires one shot every fireRate seconds, aimed along this object's z rotation and marked enemy or
 * player by isEnemy.
 */
using UnityEngine;

public class FireFoward : MonoBehaviour {

	public Transform shot;
	
	public bool isEnemy;
	
	private float lastShot;
	public float fireRate = .25f;
	
	public Vector2 FireVelocity = new Vector2(1, 1);

	/* Use this for initialization */
	void Start () {

	}

	/* Update is called once per frame */
	void Update () {
		lastShot += Time.deltaTime;
		if (lastShot >= fireRate) {

			Transform Shot1 = Instantiate(shot) as Transform;
			Shot1.parent = transform.parent;
			Shot1.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
			Move moveInfo1 = Shot1.GetComponent<Move>();

			// The z angle becomes a direction of length 3; for example, a rotation of 90 degrees
			// gives about (0, 3).
			float angle = transform.rotation.eulerAngles.z;
			float x = Mathf.Cos(angle * Mathf.Deg2Rad) * 3;
			float y = Mathf.Sin(angle * Mathf.Deg2Rad) * 3;

			moveInfo1.direction = new Vector2(x, y);
			// FireVelocity is passed on unchanged as the shot's speed.
			moveInfo1.speed = FireVelocity;

			Shot shotInfo1 = Shot1.GetComponent<Shot>();
			shotInfo1.isEnemy = isEnemy;

			lastShot = 0;
		}
	
	}
	
}
