/*
 * Draws a blinking prompt label on a GUI scaled from a 480x800 design size and loads NextLevel on
 * the first press of mouse button 0. The blink coroutine changes the alpha of Style, and OnGUI
 * draws with that same Style.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {

	public GUIStyle Style;
	public float AlphaTime = 0.2f;
	float designWidth = 480;
	float designHeight = 800;
	bool decreasing = true;
	public string NextLevel = "Menu";

	float step = 0.1f;

	// Use this for initialization
	void Start () {
		StartCoroutine("blink");
	}

	/// <summary>
	/// Moves the alpha by step (0.1) every AlphaTime seconds, clamps it at 0 and 1 and reverses
	/// there; with AlphaTime 0.2 one fade takes about ten steps, roughly 2 seconds.
	/// </summary>
	IEnumerator blink() {

		while(true) {

			Color color = Style.normal.textColor;
			float currentAlpha = color.a;
			
			//transparent
			if(decreasing) {
				currentAlpha -= step;
				
				if(currentAlpha <= 0) {
					currentAlpha = 0;
					decreasing = false;
				}
				
			}
			else {
				currentAlpha += step;
				
				if(currentAlpha >= 1) {
					currentAlpha = 1;
					decreasing = true;
				}
			}

			color.a = currentAlpha;

			Style.normal.textColor = color;

			yield return new WaitForSeconds(AlphaTime);
		}
	}

	void OnGUI() {
		Vector3 scale;
		scale.x = Screen.width / designWidth;
		scale.y = Screen.height / designHeight;
		scale.z = 1;

		// Saving and then restoring the matrix keeps this scale from applying to later GUI
		// drawing.
		var matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		GUI.Label(new Rect(50, designHeight - 50, 200, 200), "Touch to continue", Style);
		
		GUI.matrix = matrix;
	}
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)) {
			Application.LoadLevel(NextLevel);
		}
	}
}
