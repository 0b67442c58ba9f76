/*
 * Persists across scene loads and copies the saved PlaySong preference into Player.PlaySong; the
 * default is 1, and any other value means off. After TimeToLoadStage seconds it loads the
 * NextStage scene.
 */
using UnityEngine;

public class Produtora : MonoBehaviour {

	public float TimeToLoadStage = 3f;
	public string NextStage = "Title";

	// Use this for initialization
	void Awake () {

		DontDestroyOnLoad(this.gameObject);
	
	}
	
	void Start()
	{
		Invoke("loadNextStage", TimeToLoadStage);	
		int playSong = PlayerPrefs.GetInt("PlaySong", 1);
		Player.PlaySong = (playSong == 1 ? true : false);

	}

	void loadNextStage () {
		Application.LoadLevel(NextStage);
	
	}

    void OnApplicationPause( bool pauseStatus )
    {
    }

}
