/*
 * A start trigger turns wrong-way handling off when the player enters it. Any other blocker turns
 * it back on when the player leaves.
 */
using UnityEngine;

public class WaypointBlocker : MonoBehaviour {
	
	public WaypointHandler waypointHandler;
    public bool isStartTrigger;
	
	private void OnTriggerEnter(Collider other)
	{
        if (!isStartTrigger)
            return;

		if(!enabled)
			return;
		
		if(other.gameObject.tag == "Player")
		{
			waypointHandler.WrongwayEnabled(false);
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
        if (isStartTrigger)
		    return;

		if(!enabled)
			return;
		
		if(other.gameObject.tag == "Player")
		{
			waypointHandler.WrongwayEnabled(true);
		}
	}
}
