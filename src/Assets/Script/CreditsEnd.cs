/*
 * Shows three timed credit screens on a GUI scaled from a 480x800 design size, then loads
 * NextStage. Start sets the first screen and launches changeState, the only code that changes
 * state after that; OnGUI reads state on every GUI pass and draws the labels for it.
 */
using UnityEngine;
using System.Collections;

public class CreditsEnd : MonoBehaviour {

	public enum ShowState {
		SHOW_PROGRAMMING,
		SHOW_ART,
		SHOW_DEVELOPED,
	}

	public GUIStyle Nomes;
	public GUIStyle Feitos;
	public string NextStage;

	ShowState state;
	float designWidth = 480;
	float designHeight = 800;

	public float ChangeTime = 3;

	// Use this for initialization
	void Start () {
		state = ShowState.SHOW_PROGRAMMING;
		StartCoroutine("changeState");
	}

	/// <summary>
	/// Advances state twice, once after each ChangeTime wait, then stays on the last screen for 4
	/// seconds before loading. With ChangeTime 3 the art screen appears at 3s, the developed screen
	/// at 6s and the level loads at 10s.
	/// </summary>
	IEnumerator changeState()
	{
		int i=0;
		while(i<2)
		{
			i++;
			yield return new WaitForSeconds(ChangeTime);

			switch(state)
			{
			case ShowState.SHOW_PROGRAMMING:
				state = ShowState.SHOW_ART;
				break;
			case ShowState.SHOW_ART:
				state = ShowState.SHOW_DEVELOPED;
				break;
			}
		}

		yield return new WaitForSeconds(4f);

		Application.LoadLevel(NextStage);
	}

	void OnGUI()
	{
		Vector3 scale;
		scale.x = Screen.width / designWidth;
		scale.y = Screen.height / designHeight;
		scale.z = 1;

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(state == ShowState.SHOW_PROGRAMMING)
		{
			// An x of 240 - 50 = 190 with width 100 centres each label on the 480-wide design;
			// rows start at y 250 and sit 30 design units apart.
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 150,100,100),"Programing", Feitos);
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 120,100,100),"Jordan Vale",Nomes);
		}

		if(state == ShowState.SHOW_DEVELOPED)
		{
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 150,100,100),"Developed By", Feitos);
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 120,100,100),"Jordan Vale",Nomes);
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 90,100,100),"Robin Hale",Nomes);
		}

		if(state == ShowState.SHOW_ART)
		{
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 150,100,100),"Art and Game Desing", Feitos);
			GUI.Label(new Rect(designWidth/2 - 50,designHeight/2 - 120,100,100),"Robin Hale",Nomes);
		}
	}
}
