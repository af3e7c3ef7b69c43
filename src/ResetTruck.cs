/*
 * Moves the truck onto its current waypoint and turns it to face that waypoint's forward
 * direction.
 */
using UnityEngine;

public class ResetTruck : MonoBehaviour {
	
	public WaypointHandler myWaypoints;
	
	void FlipTruck () {
		Debug.Log("FLIP ME CORRECT?");
		Transform myWaypoint = myWaypoints.GetComponent<WaypointHandler>().getCurrentWaypoint();
		transform.rotation = Quaternion.LookRotation (myWaypoint.forward);
		transform.position = myWaypoint.position;
	}
}
