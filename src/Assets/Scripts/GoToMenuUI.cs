using UnityEngine;

public class GoToMenuUI : MonoBehaviour {

	public void GoToMenu() {
		
		// Time.timeScale persists across scene loads, so a paused game would stay frozen in the
		// menu.
		Time.timeScale = 1;

		Application.LoadLevel("Menu");

	}

}
