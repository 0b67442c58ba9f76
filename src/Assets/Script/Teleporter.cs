/*
 * Once it receives the spawn message, which Spawn broadcasts, the object cycles through six fixed
 * positions. At each it appears, stays TeleporterTimeOut seconds, leaves smoke and is moved to
 * (100, 100) for TeleporterTimeIn seconds.
 */
using UnityEngine;
using System.Collections;

public class Teleporter : MonoBehaviour {

	public float TeleporterTimeOut = 2f;
	public float TeleporterTimeIn = 2f;

	Vector2[] positions;

	// Use this for initialization
	void spawn () {
		positions = new Vector2[6];
		positions[0] = new Vector2(-1.5f, -3.7f);
		positions[1] = new Vector2(1.5f, -3.7f);
		positions[2] = new Vector2(0.0f, -5.8f);
		positions[3] = new Vector2(-1.0f, -4.9f);
		positions[4] = new Vector2(1.0f, -4.9f);
		positions[5] = new Vector2(0.0f, -3.0f);
		StartCoroutine ("teleport");
	}

	int previous = -1;
	int previousPrevious = -1;
	IEnumerator teleport() {

		while(true) {

			// Starting from previous forces at least one draw. Both fields start at -1, so the
			// first draw accepts any index; later draws reject the last two positions, which
			// leaves four of the six eligible.
			int randomPosition = previous;
			while(randomPosition == previous ||
				randomPosition == previousPrevious) {
				randomPosition = Random.Range(0, positions.Length);
			}

			previousPrevious = previous;
			previous = randomPosition;
			transform.position = positions[randomPosition];
			yield return new WaitForSeconds(TeleporterTimeOut);
			SpecialEffectsHelper.Instance.MakeSmoke(transform.position);
			transform.position = new Vector2(100, 100);
			yield return new WaitForSeconds(TeleporterTimeIn);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
