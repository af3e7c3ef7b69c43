/*
 * On Awake, destroys the truck model that does not match LevelModel's truck type, keeping truck4
 * for WHEEL_4 and truck3 otherwise, then deactivates every object in hideList.
 */
using UnityEngine;

public class TruckInit : MonoBehaviour {
	
	public GameObject truck3;
	public GameObject truck4;
	
	public GameObject[] hideList;
	
	void Awake () 
	{
		GameObject deleteTruck;
		
		if(LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_4)
		{
			deleteTruck = truck3;
		}
		else
		{
			deleteTruck = truck4;
		}

		Destroy(deleteTruck);
		deleteTruck = null;
		
		foreach(GameObject go in hideList)
			go.SetActiveRecursively(false);
	}
}
