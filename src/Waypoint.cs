/*
 * Holds distances to neighbouring waypoints, set by WaypointHandler at start.
 */
using UnityEngine;

class Waypoint : MonoBehaviour {
	
	public float distanceToPrevious;
	public float distanceToNext;
}
