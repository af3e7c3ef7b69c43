/*
 * At Start, copies the tuning for the selected truck type into the Truck component on the same
 * object: truck4 for WHEEL_4, truck3 otherwise.
 */
using UnityEngine;

public class TruckSetup : MonoBehaviour {
	
	/// <summary>
	/// Serializable so each truck's values can be edited in the Inspector.
	/// </summary>
	[System.Serializable]
	public class TruckSetupC
	{
		public float maxSpeed;
		public float maxSpeedReduced;
		
		public float accelerationMultiplyer;
		public float accelerationMultiplyerReverse;
		public float breakMultiplyer;
		
		public int maxTurnHighspeed;
		public int maxTurnLowspeed;
	}
	
	public TruckSetupC truck3;
	public TruckSetupC truck4;
	
	
	void Start () 
	{
		TruckSetupC _Setup = LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_4 ? truck4 : truck3;
		
		Truck _Truck = this.GetComponent<Truck>();
		
		_Truck.topSpeed = _Setup.maxSpeed;
		_Truck.topSpeedReduced = _Setup.maxSpeedReduced;
		_Truck.BreakMultiplyer = _Setup.breakMultiplyer;
		_Truck.AccelerationMultiplyer = _Setup.accelerationMultiplyer;
		_Truck.AccelerationMultiplyerReverse = _Setup.accelerationMultiplyerReverse;
		
		// The low-speed turn limit goes to maximumTurn and the high-speed limit to minimumTurn.
		_Truck.maximumTurn = _Setup.maxTurnLowspeed;
		_Truck.minimumTurn = _Setup.maxTurnHighspeed;
	}
}
