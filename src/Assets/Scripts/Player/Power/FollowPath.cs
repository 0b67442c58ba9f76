/*
 * Walks the object through every PathData-tagged point in ascending Position order, handing each
 * point to GoToPosition once the previous move has finished. After the last move ends, it toggles
 * its Light five times. It then snaps to a fixed position and leaves the light on with a 32° spot
 * angle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FollowPath : MonoBehaviour {

	private List<PathData> pathDatas;
	private GoToPosition goToPosition;
	
	private int currentPosition = 0;
	public float BlinkTime = 0.5f;
	private float posFinalx = 0.1998605f;
	private float posFinaly = 1.34661f;
	
	private bool hasFinishedPath;
	// Use this for initialization
	void Start ()
	{
		pathDatas = new List<PathData>();
		
		GameObject[] pathDatasObjects = GameObject.FindGameObjectsWithTag("PathData");
		
		for(int i = 0; i < pathDatasObjects.Length; i++)
		{
			// Every PathData-tagged object needs a PathData component, because a null entry would
			// make the sort below throw.
			pathDatas.Add(pathDatasObjects[i].GetComponent<PathData>());
		}
		
		pathDatas = pathDatas.OrderBy(t => t.Position).ToList();
		
		goToPosition = GetComponent<GoToPosition>();
		currentPosition = 0;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(currentPosition >= pathDatas.Count)
		{
			if(!hasFinishedPath && !goToPosition.isMoving)
			{
				hasFinishedPath = true;
				StartCoroutine("blink");
			}
			
		}
		else
		{
			if(!goToPosition.isMoving)
			{
				Vector3 position = pathDatas[currentPosition].transform.position;
				
				goToPosition.MoveToLocation(position);
				// The index advances as soon as a move is issued, so it reaches pathDatas.Count
				// while the last move is still running; the first branch waits for that move to
				// finish.
				currentPosition++;
			}
		}
		
	}

	private IEnumerator blink()
	{

		for(int i = 0; i < 5; i++)
		{
			// An odd number of toggles flips the light's starting state, so the light is enabled
			// explicitly afterwards.
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
			yield return new WaitForSeconds(BlinkTime);
		}

		Vector3 position = transform.position;
		
		position.x = posFinalx;
		position.y = posFinaly;

		transform.position = position;		

		Light light = GetComponent<Light>();
		light.spotAngle = 32;
		light.enabled = true;
	}
}
