/*
 * Asks the waypoint handler to count a lap when the player enters.
 */
using UnityEngine;

public class FinishlineTrigger : MonoBehaviour {
	
	public Transform waypointHandler;
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			waypointHandler.GetComponent<WaypointHandler>().LapTrigger();
		}
	}
}
