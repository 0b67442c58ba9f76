/*
 * One button toggles between paused and running by setting Time.timeScale to 0 or 1, showing or
 * hiding PausePanel, and swapping the button's sprite. The state starts as running.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGUI : MonoBehaviour {

	public Sprite PauseSprite;
	public Sprite ResumeSprite;
	public GameObject PausePanel;
	
	private Image imageComponent;
	private bool paused;

	/* Use this for initialization */
	void Start () {		
		imageComponent = GetComponent<Image>();
	}
	
	public void TogglePause() {
		
		if(paused) {
			
			imageComponent.sprite = PauseSprite;
			PausePanel.SetActive(false);
			Time.timeScale = 1;
			
			paused = false;
			
		} else {
			imageComponent.sprite = ResumeSprite;
			PausePanel.SetActive(true);
			// A time scale of zero stops time-based updates until the game is resumed.
			Time.timeScale = 0;
			
			paused = true;
		} 
	}
}
