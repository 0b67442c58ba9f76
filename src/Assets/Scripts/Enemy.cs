/*
 * The private kill method publishes an AddScore event with Score, spawns PowerUP at the enemy's
 * position when set, then destroys the enemy object.
 */
using UnityEngine;
using LordeVo;

public class Enemy : MonoBehaviour {

    public int Score;

    public Transform PowerUP;

    private void kill() {
        EventManager.Publish(Events.AddScore, new ScoreEventMessage(Score));

        if (PowerUP != null) {
            Transform instance = Instantiate(PowerUP);
            instance.position = this.transform.position;
        }

        Destroy(gameObject);
   }
	
}
