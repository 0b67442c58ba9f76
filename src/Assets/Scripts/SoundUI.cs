/*
 * Shows a sound on or off icon from Player.PlaySong, and on toggle flips the setting, stores it in
 * PlayerPrefs and updates the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundUI : MonoBehaviour {

	public Sprite SoundEnabled;
	public Sprite SoundDisabled;
	
	private Image imageComponent;
	
	/* Use this for initialization */
	void Start () {
		imageComponent = GetComponent<Image>();
		SetImage();
	}
	
	private void SetImage() {
        if (Player.PlaySong) {
			imageComponent.sprite = SoundEnabled;
		} else {
			imageComponent.sprite = SoundDisabled;
		}
	}
	
	public void ToggleSound() {
        Player.PlaySong = !Player.PlaySong;

        // Stored as 1 for on and 0 for off under the PlaySong key.
        PlayerPrefs.SetInt("PlaySong", Player.PlaySong ? 1 : 0);

        SetImage();
	}
}
