/*
 * Receives ActivateWaypoints and DeactivateWaypoints messages and sets the isWaypointDeactivated
 * flag on the WaypointHandler found in the scene at start.
 */
using UnityEngine;

public class MiniGameWaypointDeactivator : MonoBehaviour {
	
	WaypointHandler wpHandler;

	// Use this for initialization
	void Start () {

		wpHandler = FindObjectOfType(typeof(WaypointHandler)) as WaypointHandler;	
	}
	
	private void ActivateWaypoints()
	{
		Debug.Log("Activating waypoints");
		wpHandler.isWaypointDeactivated = false;
	}
	
	private void DeactivateWaypoints()
	{
		Debug.Log ("Deactivating waypoints");
		wpHandler.isWaypointDeactivated = true;
	}
}
