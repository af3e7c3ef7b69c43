/*
 * Ends a running minigame when the player drives over this plate in the expected order. A contact
 * counts once, only after the linked trigger has fired, only for a Player-tagged collider, and
 * only when SASIndex equals LevelModel's SASCounter. It then tells the trigger to leave the game,
 * removes gameBase, reports the completed SAS and enables the player's TruckFall.
 */
using System;
using UnityEngine;

public class MiniGameDeactivationPlate : MonoBehaviour
{
	public int SASIndex;

	public GameObject gameBase;

	public GameObject gameTrigger;

	private MiniGameTrigger miniGameTrigger;

	private bool isUsed;

	private void Awake()
	{
		this.miniGameTrigger = this.gameTrigger.GetComponent<MiniGameTrigger>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (this.isUsed)
		{
			return;
		}
		if (!this.miniGameTrigger.isTriggered)
		{
			return;
		}
		if (other.gameObject.tag != "Player")
		{
			return;
		}
		if (this.SASIndex != LevelModel.Instance.SASCounter)
		{
			return;
		}
		this.gameTrigger.SendMessage("LeaveGame");
		// Marked as used before gameBase is removed, so any further contact returns at the first
		// check.
		this.isUsed = true;
		this.gameBase.SetActiveRecursively(false);
		LevelModel.Instance.CompletedSAS();
		TruckFall truckFall = other.GetComponent<TruckFall>();
		truckFall.IsEnabled = true;
		UnityEngine.Object.Destroy(this.gameBase.gameObject);
	}
}
