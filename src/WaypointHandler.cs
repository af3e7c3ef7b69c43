/*
 * Tracks one vehicle's progress around a track made of child waypoints named "wp" plus a number.
 * Start collects them, orders them by that number and measures the distances between them.
 * FixedUpdate moves on to the next waypoint once the target is within registerDistance, writes the
 * player's standing and times into LevelModel, and checks for backwards travel. Wrapping past the
 * last waypoint arms the lap, and LapTrigger completes it when the finish line is crossed.
 */
using UnityEngine;
using System.Collections;

public class WaypointHandler : MonoBehaviour {
	
	public bool connectedToPlayer;
	
	private ArrayList waypointList;
	public Transform target;
	public float totalDistance;
	private Transform currentWaypoint;
	private Transform nextWaypoint;
	private ArrayList lapTimes = new ArrayList();
	PositionHandler myPosition = new PositionHandler();
	private int lapCount;
	private int nextWaypointIndex;
	public float registerDistance;
	private float currentTime;
	/// <summary>
	/// Handlers of the other vehicles; getPosition ranks this one by counting how many of them are
	/// further along.
	/// </summary>
	public WaypointHandler[] enemyHandlers;
	private bool isTimeForLapTrigger;
	public bool isWaypointDeactivated;
	private int timeCounter;
	private float timeAnalytic;
	
	bool isWrongwayEnabled = true;
	
	float wrongWayTime;
	float previousPercent;
	public float timeToWrongWay;
	
	// Use this for initialization
	void Start () {
		
		Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType.ToString());
		// Get all waypoints
		waypointList = new ArrayList();
		foreach (Transform child in transform)
		{
			// Only children whose names start with wp count; CompareSorter then parses the digits
			// after those two letters to order them.
			if(child.name.Substring(0,2) == "wp")
			{
				child.gameObject.AddComponent<Waypoint>();
				child.GetComponent<GizmoWaypoint>().registerDistance = registerDistance;
				waypointList.Add(child);
			}
		}
		
		// Sort the waypoints and set after whih order there is a lap
		waypointList.Sort(new CompareSorter());
		
		// With the last waypoint as current and the first as next, the first waypoint to be
		// reached is index 0, which nextWaypointIndex starts at.
		currentWaypoint = waypointList[waypointList.Count-1] as Transform;
		nextWaypoint = waypointList[0] as Transform;
		
		totalDistance = getTotalDistance();
	}
	
	void FixedUpdate()
	{
		if(!LevelModel.Instance.pauseTime)
		{
			currentTime += Time.deltaTime;
			if(connectedToPlayer)
			{
				LevelModel.Instance.playerPosition = myPosition.getPosition(enemyHandlers,this);
				LevelModel.Instance.currentLap = lapCount;
				LevelModel.Instance.bestLapTime = getFastestLap();
				LevelModel.Instance.totalTime += Time.deltaTime;
				LevelModel.Instance.lapTime = currentTime;
				timeAnalytic += Time.deltaTime;
			}
			
			if(!isWaypointDeactivated)
			{
				// The next waypoint is lifted to the target's height before it is converted to the
				// target's local space, so the difference in height is left out of the distance.
				Vector3 d = target.InverseTransformPoint(new Vector3(nextWaypoint.position.x,target.position.y,nextWaypoint.position.z));
				
				if(d.magnitude < registerDistance)
				{
					nextWaypointIndex++;
					// Passing the last waypoint wraps the index to 0 and arms the lap. With 5
					// waypoints, reaching index 4 makes the index 5, which resets to 0.
					if(nextWaypointIndex > waypointList.Count-1)
					{
						isTimeForLapTrigger = true;
						nextWaypointIndex = 0;
					}
					
					currentWaypoint = nextWaypoint;
					nextWaypoint = waypointList[nextWaypointIndex] as Transform;
				}
				checkMovingDirection();
			}
		}
	}
	
	public void LapTrigger()
	{
		if(!isTimeForLapTrigger)
			return;
		// Disarming first means that a second finish-line hit before the waypoints wrap again
		// counts no lap.
		isTimeForLapTrigger = false;
		lapComplete();
	}
	
	float getTotalDistance()
	{
		// Sums the horizontal legs between consecutive sorted waypoints, leaving out the leg from
		// the last back to the first. Each leg is stored on both of its ends, and each waypoint is
		// turned to face the next.
		int index = 1;
		float averagedDistance = 0;
		Transform prevWaypoint = waypointList[0] as Transform;
		
		while(index < waypointList.Count)
		{
			Transform curWaypoint = waypointList[index] as Transform;
			Vector3 d = prevWaypoint.InverseTransformPoint(new Vector3(curWaypoint.position.x,prevWaypoint.position.y,curWaypoint.position.z));
		
			averagedDistance += d.magnitude;
			
			curWaypoint.GetComponent<Waypoint>().distanceToPrevious = d.magnitude;
			prevWaypoint.GetComponent<Waypoint>().distanceToNext = d.magnitude;
			
			prevWaypoint.LookAt(curWaypoint);
			
			index++;
			prevWaypoint = curWaypoint;
		}
		return averagedDistance;
	}
	
	/// <summary>
	/// This adds distanceToNext for the waypoints before nextWaypointIndex, then subtracts the
	/// remaining distance to the next waypoint. For example, with waypoints 0, 1 and 2 10 m apart,
	/// a total of 20, index 2 and 4 m to go, the result is (20 - 4) / 20 = 0.8.
	/// </summary>
	public float getTravelledPercent()
	{
		int index = 0;
		float currentDistance = 0;
		
		Vector3 d = target.InverseTransformPoint(new Vector3(nextWaypoint.position.x,target.position.y,nextWaypoint.position.z));
		
		// While heading for waypoint 0 nothing is summed, so the result is minus the remaining
		// distance over the total, which is below zero.
		while(nextWaypointIndex > index)
		{
			Transform w = waypointList[index] as Transform;
			currentDistance += w.GetComponent<Waypoint>().distanceToNext;
			index++;
		}
		
		currentDistance -= d.magnitude;
		currentDistance /= totalDistance;
		return currentDistance;
	}
	
	public float getFastestLap()
	{
		float fLap = float.PositiveInfinity;
		foreach(float lap in lapTimes)
		{
			if(lap < fLap)
				fLap = lap;
		}
		// With no lap recorded the infinity remains, and it is reported as 0.
		if(fLap == float.PositiveInfinity)
			fLap = 0;
		return fLap;
	}
	
	void lapComplete()
	{
		// Truncating to whole milliseconds and then dividing as integers leaves whole seconds:
		// 62.789 s gives 62789 / 1000 = 62, the value that is logged.
		int tTime = (int)(currentTime*1000) / 1000;
		lapTimes.Add(currentTime);
		currentTime = 0;
		lapCount ++;
		
		LevelModel.Instance.bestLapTime = getFastestLap();
		// The race ends when the lap count reaches LevelModel's total, and OnFinishGame then goes
		// to the components on this same object.
		if(lapCount == LevelModel.Instance.totalNumOfLaps)
		{
			tTime = (int)(LevelModel.Instance.totalTime*1000) / 1000;
			
			Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType.ToString() + "/Finish");
			Google.analytics.logEvent(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType.ToString() +  "/Finish", "Drive", "Finish", LevelModel.Instance.trackType.ToString(), tTime); 
			
			LevelModel.Instance.CompleteRace();
			SendMessage("OnFinishGame");
		}
		else
		{
			Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType.ToString() + "/Lap/" + lapCount);
			Google.analytics.logEvent(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType.ToString() +  "/Lap/" + lapCount, "Drive", "Lap", LevelModel.Instance.trackType.ToString(), tTime);
		}
	}
	
	public Transform getCurrentWaypoint()
	{
		return currentWaypoint;
	}
	
	void checkMovingDirection()
	{
		float percent = getTravelledPercent();
		// A fall in progress since the last step counts as backwards travel. The wrap to waypoint
		// 0 also drops percent for one step.
		if(previousPercent > percent)
		{
			wrongWayTime+=Time.deltaTime;
		}
		else
		{
			wrongWayTime = 0;
			SendMessage("deactivateWrongWay");
		}
		
		// While the backwards time exceeds timeToWrongWay and the check is enabled,
		// activateWrongWay is sent on every step.
		if(wrongWayTime > timeToWrongWay && isWrongwayEnabled)
		{
			SendMessage("activateWrongWay");
		}
		previousPercent = percent;
	}
	
	public void WrongwayEnabled(bool isEnabled)
	{
		isWrongwayEnabled = isEnabled;
	}
}
