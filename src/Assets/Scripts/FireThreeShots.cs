/*
 * Fires bursts of three shots spaced fireRate apart, each started by a call to Fire. Unlike the
 * other shooters, these shots are not parented to anything.
 */
using UnityEngine;

public class FireThreeShots : MonoBehaviour {

	public Transform shot;

	private float lastShot;

	private int shootCount;
	private bool isShooting;
	public float fireRate = .25f;
	public Vector2 direction = new Vector2(0, -1);

	public bool isEnemy = true;

	private int maxShoots = 3;

	/* Use this for initialization */
	void Start () {

	}

	/* Update is called once per frame */
	void Update () {
		// While idle, the timer does not advance.
		if(isShooting) {
			lastShot += Time.deltaTime;
			if (lastShot >= fireRate) {
				Transform immediateShot = Instantiate(shot) as Transform;
				immediateShot.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
				Move moveInfo = immediateShot.GetComponent<Move>();
				moveInfo.direction = direction;

				Shot shotInfo = immediateShot.GetComponent<Shot>();
				shotInfo.isEnemy = isEnemy;

				lastShot = 0;
				shootCount ++;
				// After the third shot the burst stops, and Update does nothing until Fire is
				// called again.
				if (shootCount >= maxShoots)
					isShooting = false;
			}
		}
	}

	/// <summary>
	/// Resetting lastShot makes the first shot of a burst wait a full fireRate. Calling this during
	/// a burst restarts the count.
	/// </summary>
	public void Fire() {
		isShooting = true;
		shootCount = 0;
		lastShot = 0;
	}

	/// <summary>
	/// Lets other code check whether a burst is still in progress.
	/// </summary>
	public bool IsShooting {
		get { return isShooting; }
	}

}
