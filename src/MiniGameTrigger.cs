/*
 * A trigger plate for a driving minigame. Once enabled, the player entering it is driven along
 * waypointsToReach. Reaching the last waypoint the first time starts the intro effect, and later
 * entries report success and end at once. Other components on the object receive these steps as
 * messages sent by name.
 */
using UnityEngine;

public class MiniGameTrigger : MonoBehaviour {

	public Transform[] waypointsToReach;
	
	[HideInInspector]
	public bool isTriggered = false;
	
	private Truck truck;
	private bool isActive;
	private bool hasBeenPlayed;
	private bool isCorrectTrigger;
	
	void OnDrawGizmos() {
		
		iTween.DrawPath(waypointsToReach);
	}
	
	public void EnableTriggerPlate()
	{
		isCorrectTrigger = true;
		
		SendMessage("EnableGame");
	}
	
	private void OnTruckWantsToPlay(Truck truckWantsToPlay)
	{
		truck = truckWantsToPlay;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (!isCorrectTrigger)
			return;
		
		if (isActive)
			return;
		
		if (other.gameObject.tag != "Player")
			return;
		
		OnTruckEntered();
	}
	
	private void OnCollisionExit(Collision collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "Player") {
			// Once the player stops touching it, the collider becomes a trigger again so that
			// later entries reach OnTriggerEnter.
			collider.isTrigger = true;
		}
	}
	
	private void OnTruckEntered()
	{
		isTriggered = true;
		isActive = true;
		
		if (hasBeenPlayed) {
			
			SendMessage("OnGameSuccess");
			SendMessage("OnGameEnd");

		} else {
			
			// truck is only set by OnTruckWantsToPlay, which has to arrive before the first entry.
			truck.MinigameControlStart();
			truck.DriveTo(waypointsToReach, gameObject, iTween.EaseType.easeOutExpo);
			LevelModel.Instance.StartMiniGame();
			
			SendMessage("AnimateInCamera");
		}
	}
	
	private void OnReachedFinalWaypoint()
	{
		if (!isActive)
			return;
		
		isActive = false;
		truck.StopDriving();
		
		if (hasBeenPlayed) {
			SendMessage("OnGameSuccess");
			
			SendMessage("OnGameEnd");
		} else {
			hasBeenPlayed = true;
			SendMessage("OnStartIntroEffect");
		}
	}
	
	private void OnGameSuccess()
	{
		isCorrectTrigger = false;
	}
}
