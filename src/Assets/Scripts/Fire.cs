/*
 * Spawns shots from a prefab at a timed rate while the component is active, either one shot or a
 * pair side by side. Each shot is parented to this object's parent, given this component's
 * direction for its Move component, and marked enemy or player on its Shot component.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	public Transform shot;
	
	public bool isEnemy;
	public bool IsShadow;
	
	private float lastShot;
	public float fireRate = .25f;

	public Vector2 direction = new Vector2(0, 1);

	/* Use this for initialization */
	void Start () {

	}

	/* Update is called once per frame */
	void Update () {
		// Elapsed time builds up each frame, and a volley fires once it reaches fireRate. With
		// fireRate .25 and frames of 0.1 seconds, the third frame fires.
		lastShot += Time.deltaTime;
		if (lastShot >= fireRate) {

            // The shadow mode fires two shots 0.1 to either side instead of one centred shot.
            if(IsShadow) {
                /* Create the Left Shot */
                Transform Shot1 = Instantiate(shot) as Transform;
                Shot1.parent = transform.parent;
                // z + 1 places the shot one unit deeper than the shooter.
                Shot1.position = new Vector3(transform.position.x + .1f, transform.position.y, transform.position.z + 1);
                Move moveInfo1 = Shot1.GetComponent<Move>();
                moveInfo1.direction = direction;

                Shot shotInfo1 = Shot1.GetComponent<Shot>();
                shotInfo1.isEnemy = isEnemy;

                /* Create the Right Shot */
                Transform Shot2 = Instantiate(shot) as Transform;
                Shot2.parent = transform.parent;
                Shot2.position = new Vector3(transform.position.x - .1f, transform.position.y, transform.position.z + 1);
                Move moveInfo2 = Shot2.GetComponent<Move>();
                moveInfo2.direction = direction;

                Shot shotInfo2 = Shot2.GetComponent<Shot>();
                shotInfo2.isEnemy = isEnemy;

            } else {
                Transform immediateShot = Instantiate(shot) as Transform;
                immediateShot.parent = transform.parent;
                immediateShot.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
                Move moveInfo = immediateShot.GetComponent<Move>();
                moveInfo.direction = direction;

                Shot shotInfo = immediateShot.GetComponent<Shot>();
                shotInfo.isEnemy = isEnemy;
            }

			// The timer resets to zero rather than subtracting fireRate, so any time past the
			// threshold is dropped and the real interval can be slightly longer than fireRate.
			lastShot = 0;
		}
	
	}
	
}
