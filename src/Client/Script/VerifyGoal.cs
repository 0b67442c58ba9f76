/*
 * Ends a stage once no Enemy-tagged objects remain. Start subscribes to GameOver, saves the player
 * status and starts check, which polls every Interval seconds. When no enemies are left, check
 * runs movePlayer to fly the player up out of view, advances Player.CurrentStage, publishes
 * PassStage and loads NextStage. In random play no polling starts.
 */
using System;
using UnityEngine;
using System.Collections;

using LordeVo;
using UniRx;

public class VerifyGoal : MonoBehaviour {
	
	public float Interval = 2f;
	bool gameOver = false;
	public float SpeedPlayer = 1f;

	public string NextStage = string.Empty;

	IDisposable eventGameOver;

	void gameOverFunc(EventMessage message) {
		gameOver = true;
	}

	void OnDestroy() {
		eventGameOver.Dispose();
	}

	// Use this for initialization
	void Start () {
		eventGameOver = EventManager.GetObservable(Events.GameOver).Subscribe(gameOverFunc);
		Player.SaveCurrentStatus();

		if(Player.RandomPlay) {
			return;
		}

		if(Application.loadedLevelName == "Stage1") {
			EventManager.Publish(Events.StartArcadeGame);
			EventManager.Publish(Events.GameStarted);
		}

		StartCoroutine(check());
	}
	
	IEnumerator check() {
		while(true) {
			var gos = GameObject.FindGameObjectsWithTag("Enemy");
			
			// Once GameOver has fired this condition is never met, so polling goes on and the
			// stage never advances.
			if(!gameOver && gos.Length == 0) {
				break;
			}

			yield return new WaitForSeconds(Interval);
		}
		yield return StartCoroutine(movePlayer());

		Player.CurrentStage ++;
		EventManager.Publish(Events.PassStage);
		if(Player.CurrentStage > 10) {
			EventManager.Publish(Events.EndedNormalGame);
		}
        Application.LoadLevel(NextStage);
	}

	IEnumerator movePlayer() {
		var player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<PlayerMovement>().enabled = false;
		player.GetComponent<Health>().canDamage(false);
		player.GetComponent<Fire>().enabled = false;

		// Moves the player up SpeedPlayer units per second in local space, one step per frame,
		// until IsVisibleFrom reports it outside the main camera.
		while(true) {

			player.transform.Translate(new Vector2(0, SpeedPlayer * Time.deltaTime));

			if(player.GetComponent<Renderer>().IsVisibleFrom(Camera.main)){
				yield return null;
			}
			else {
				break;
			}
		}	
	}
}
