/*
 * Each frame, fires Shot from its own position with probability ShotChance, aimed downward with a
 * random sideways slant. When FireOnlyOnce is set, it stops after the first shot.
 */
using UnityEngine;

public class RandomFire : MonoBehaviour {

	public Transform Shot;
	public float ShotChance = 0.1f;
	public bool IsEnemy = true;
	public bool FireOnlyOnce = true;

	private bool hasShot;
	
	
	// Use this for initialization
	void Start () {
	
	}

	bool canShot()	
	{
		// The chance applies per frame, so shots become more frequent as the frame rate rises.
		return Random.Range(0f, 1f) <= this.ShotChance;
	}
	// Update is called once per frame
	void Update () {	

		if(!hasShot && canShot())
		{
			if(this.FireOnlyOnce)
			{
				hasShot = true;
			}

			Transform shotTransform = (Transform) Instantiate(Shot);
			shotTransform.position = transform.position;
			
			Move move = shotTransform.GetComponent<Move>();
			move.direction = new Vector2(Random.Range(-1f, 1f), -1);

			Shot shotScript = shotTransform.GetComponent<Shot>();
			shotScript.isEnemy = this.IsEnemy;

		}	
	}
}
