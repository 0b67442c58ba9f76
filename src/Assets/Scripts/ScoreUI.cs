using UnityEngine;
using UnityEngine.UI;
using LordeVo;

public class ScoreUI : MonoBehaviour {
	
	private Text textComponent;
	
	/* Use this for initialization */
	void Start () {
		
		textComponent = GetComponent<Text>();
		
	}
	
	/* Update is called once per frame */
	void Update () {

		// Rebuilt every frame, for example "Score: 1200 x 2".
		textComponent.text = "Score: " + PlayerDataManager.Instance.Score + " x " + PlayerDataManager.Instance.ScoreMultiplier;

	}
}
