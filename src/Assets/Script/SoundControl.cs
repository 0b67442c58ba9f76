/*
 * Each frame unmutes the attached AudioSource only when EnableSound and Player.PlaySong are both
 * true, and mutes it otherwise.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {

	public bool EnableSound = true;

	// Update is called once per frame
	void Update () {

		if (!EnableSound) {
			GetComponent<AudioSource> ().mute = true;	
		}
		else if(Player.PlaySong) {
			GetComponent<AudioSource> ().mute = false;
		}
		else {
			GetComponent<AudioSource> ().mute = true;
		}
	}
}
