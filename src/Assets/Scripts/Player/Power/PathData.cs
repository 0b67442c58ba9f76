/*
 * Ordering key for a path point; FollowPath visits points by ascending Position.
 */
using UnityEngine;

public class PathData : MonoBehaviour {

	public int Position;
}
