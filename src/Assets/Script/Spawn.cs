using UnityEngine;

public class Spawn : MonoBehaviour {

	MonoBehaviour[] comps;
	Vector2 speed = new Vector2(0, 2);
	public Vector2 Direction = new Vector2(0 , 1);

	void Start () {
		// This list includes this script, so after disabling everything it re-enables itself. The
		// object then drifts inert until it becomes visible.
		comps = this.gameObject.GetComponents<MonoBehaviour>();

		foreach(MonoBehaviour comp in comps) {
			comp.enabled = false;
		}

		this.enabled = true;
	}

	void Update () {

		// Fixed speed of 2 units per second along Direction.
		Vector2 velocity = new Vector2((speed.x * Direction.x) * Time.deltaTime, (speed.y * Direction.y) * Time.deltaTime);

		transform.Translate(new Vector3(velocity.x, velocity.y, 0));

		bool visible = this.gameObject.GetComponent<Renderer>().IsVisibleFrom(Camera.main);
		if(visible) {
			foreach(MonoBehaviour comp in comps) {
					comp.enabled = true;
			}

			//BroadcastMessage instead of a SendMessage so that mid phase bosses know they are now able to open fire
			this.BroadcastMessage("spawn", SendMessageOptions.DontRequireReceiver);

			//destroy this script, it's no longer needed
			Destroy(this);
		}
	}

}
