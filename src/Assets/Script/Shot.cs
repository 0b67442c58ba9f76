using UnityEngine;

/// <summary>
/// Data-only component; TripleFire sets isEnemy to false on player shots, and damage defaults to 1.
/// </summary>
public class Shot : MonoBehaviour {

	public bool isEnemy;
	public int damage = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
