/*
 * Drives the truck out of the minigame along the success or fail waypoints once the outro effects
 * end, then closes the minigame when the truck arrives. OnTruckWantsToPlay must store the truck
 * first, and an outcome message picks the path. isActive makes OnReachedFinalWaypoint act once per
 * drive: it ends the level's minigame, returns truck control and sends Finished to this object's
 * components.
 */
using UnityEngine;

public class MiniGameLeave : MonoBehaviour
{
	public Transform[] waypointsToFail;

	public Transform[] waypointsToSuccess;

	private Truck truck;

	private bool successMinigame;

	private bool isActive;

	private void OnDrawGizmos()
	{
		iTween.DrawPath(this.waypointsToFail);
		iTween.DrawPath(this.waypointsToSuccess);
	}

	private void OnTruckWantsToPlay(Truck truckWantsToPlay)
	{
		this.truck = truckWantsToPlay;
	}

	private void OnOutroEffectsDone()
	{
		this.isActive = true;
		Transform[] nodes = (!this.successMinigame) ? this.waypointsToFail : this.waypointsToSuccess;
		this.truck.DriveTo(nodes, base.gameObject, iTween.EaseType.easeInExpo);
		base.SendMessage("AnimateOutCamera");
	}

	private void OnGameMajorFail()
	{
		this.successMinigame = false;
	}

	private void OnGameFail()
	{
		this.successMinigame = false;
	}

	private void OnGameSuccess()
	{
		this.successMinigame = true;
	}

	private void OnReachedFinalWaypoint()
	{
		if (!this.isActive)
		{
			return;
		}
		this.isActive = false;
		LevelModel.Instance.EndMiniGame();
		this.truck.MinigameControlEnd();
		base.SendMessage("Finished");
	}
}
