/*
 * Unpauses time, reloads the saved player status, then reloads the current scene.
 */
using UnityEngine;

public class RestartUI : MonoBehaviour {

	public void RestartStage() {

        Time.timeScale = 1;

        Player.LoadCurrentStatus();

        Application.LoadLevel(Application.loadedLevel);

	}

}
