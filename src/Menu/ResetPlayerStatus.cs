using UnityEngine;

public class ResetPlayerStatus : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	    // Runs every time a scene holding this component starts.
	    PlayerDataManager.Instance.ResetPlayerStatus();
	}
	
}
