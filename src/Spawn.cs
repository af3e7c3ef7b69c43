using UnityEngine;

/// <summary>
/// Reads the truck type at start; neither branch does anything.
/// </summary>
public class Spawn : MonoBehaviour {

	private GameObject truck;
	// Use this for initialization
	void Start () {
		
		switch(LevelModel.Instance.truckType)
		{
			case LevelModel.TruckTypes.WHEEL_3:
				break;
			case LevelModel.TruckTypes.WHEEL_4:
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
