using UnityEngine;

// Use this to set playerposition!
// Checks the positions of the AI vehicles.

public class PositionHandler{
	
	public PositionHandler()
	{
		
	}
	
	/// <summary>
	/// Position is 1 plus the number of opponents further along. Ties do not push the target back.
	/// </summary>
	public int getPosition(WaypointHandler[] opponents,WaypointHandler target)
	{
		int position = 1; 
		float targetLocated = target.getTravelledPercent();
		
		foreach(WaypointHandler wp in opponents)
		{
			if(targetLocated < wp.getTravelledPercent())
				position ++;
		}
		return position;
	}
}
