/*
 * When a Player-tagged collider enters while LevelModel's SASCounter equals SASIndex, shows the
 * hidden game base, passes the truck to the trigger plate through OnTruckWantsToPlay, enables the
 * plate, shows the cargo unless this is a drop-off, and turns off TruckFall. isActive is never
 * cleared here, so it fires once.
 */
using UnityEngine;

public class MiniGameActivationPlate : MonoBehaviour
{
	public int SASIndex;
	
	public GameObject triggerPlate;
	public GameObject gameBase;
	public GameObject cargo;
	
	public bool isDropoff;

	private bool isActive = false;
	
	// Use this for initialization
	void Start()
	{
		gameBase.SetActiveRecursively(false);
		if (cargo)
		{
			cargo.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (LevelModel.Instance.SASCounter != SASIndex || collider.gameObject.tag != "Player" || isActive)
		{
			return;
		}
		
		isActive = true;
		
		gameBase.SetActiveRecursively(true);
		
		Truck truck = collider.GetComponent<Truck>();
		
		triggerPlate.BroadcastMessage("OnTruckWantsToPlay", truck);
		
		triggerPlate.GetComponent<MiniGameTrigger>().EnableTriggerPlate();
		
		if (!isDropoff)
		{
			cargo.SetActiveRecursively(true);
		}

		TruckFall truckFall = collider.GetComponent<TruckFall>();
		truckFall.IsEnabled = false;
	}
}
