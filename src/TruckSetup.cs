using UnityEngine;

public class TruckSetup : MonoBehaviour {
	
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
		// Any truck type other than WHEEL_4 uses the truck3 settings.
		TruckSetupC _T = LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_4 ? truck4 : truck3;
		
		Truck _Truck = this.GetComponent<Truck>();
		
		_Truck.topSpeed = _T.maxSpeed;
		_Truck.topSpeedReduced = _T.maxSpeedReduced;
		_Truck.BreakMultiplyer = _T.breakMultiplyer;
		_Truck.AccelerationMultiplyer = _T.accelerationMultiplyer;
		_Truck.AccelerationMultiplyerReverse = _T.accelerationMultiplyerReverse;
		
		// The names cross over here: the low-speed limit feeds maximumTurn and the high-speed
		// limit feeds minimumTurn.
		_Truck.maximumTurn = _T.maxTurnLowspeed;
		_Truck.minimumTurn = _T.maxTurnHighspeed;
	}
}
