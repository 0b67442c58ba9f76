using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UniRx;
using LordeVo;

public class Scroll : MonoBehaviour {

	public Vector2 Speed = new Vector2(0, 1);
	public Vector2 Direction = new Vector2(0, 1);
	List<Transform> backgroundParts;
	IDisposable eventGameOver;
	bool scrollEnabled = true;

	// Use this for initialization
	void Start () {
		// Game over stops scrolling; OnDestroy disposes this subscription.
		eventGameOver = EventManager.GetObservable(Events.GameOver).Subscribe(disableScroll);

		//For infinite scrolling we will move the two backgound images as the camera moves and they go past the camera's borders.
		//We need to get all the objects that make the background and are children of it.
		backgroundParts = new List<Transform>();
		for (int i = 0; i < this.transform.childCount; i++) // loop all child objects of the background (GroundRoad)
		{
			Transform child = this.transform.GetChild(i);       // get the child by it's index in the list of children.
			if (child.GetComponent<Renderer>() != null) //if the child has a renderer that means it's meant to be a background part and we need it
			{
				backgroundParts.Add(child);
			}
		}

		//We sort the list by the y position of each child
		//The list will have the part at position 0 as the bottom part
		backgroundParts = backgroundParts.OrderBy(t => t.position.y).ToList();

		fixPositions();
	}

	/// <summary>
	/// Stacks the parts with no gaps and aligns x to the bottom part. Each part's y is the previous
	/// y plus the previous renderer's height, so a bottom part at 0 with height 10 puts the next at
	/// 10, then 20.
	/// </summary>
	private void fixPositions()
	{
		float x = 0;
		for(int i=0; i<backgroundParts.Count; i++)
		{
			var actual = backgroundParts[i];
			
			if(i == 0)
			{
				x = actual.position.x;
				continue;
			}
			
			var pos = actual.position;
			pos.x = x;

			var prev = backgroundParts[i-1];
			pos.y = prev.transform.position.y + prev.GetComponent<Renderer>().bounds.size.y;
			actual.position = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!scrollEnabled) {
			return;
		}

		// Speed and Direction multiply per axis; this moves the whole parent and its parts
		// together.
		Vector2 velocity = new Vector2((Speed.x * Direction.x) * Time.deltaTime, (Speed.y * Direction.y) * Time.deltaTime);

		transform.Translate(velocity);

		// The first entry is always the lowest part. Once it is below the camera and no longer
		// visible, it moves just above the top part and goes to the end of the list, keeping the
		// list ordered bottom to top.
		var part = backgroundParts.FirstOrDefault();
		// An empty list yields null here, which skips recycling.
		if(part && part.position.y < Camera.main.transform.position.y) {
			if(!part.GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
                var prev = backgroundParts.LastOrDefault();
				var prevPos = prev.transform.position;
				var size = prev.GetComponent<Renderer>().bounds.size;
				
				part.position = new Vector3(part.position.x, prevPos.y + size.y, part.position.z);
				backgroundParts.Remove(part);
				backgroundParts.Add(part);
			}
		}
	}

	void OnDestroy() {
		eventGameOver.Dispose();
	}

	void disableScroll(EventMessage message) {
		scrollEnabled = false;
	}
}
