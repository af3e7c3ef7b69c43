using UnityEngine;

/// <summary>
/// The player's truck: reads steering and throttle, drives the body along its forward axis, and
/// hands control to the mini-games when they ask for it.
/// </summary>
public class Truck : MonoBehaviour
{
	// Set by TruckSetup.
	public float topSpeed;
	public float topSpeedReduced;
	public float AccelerationMultiplyer;
	public float AccelerationMultiplyerReverse;
	public float BreakMultiplyer;
	public float maximumTurn;
	public float minimumTurn;
	
	// The child holding the truck's model.
	public Transform truckGO;
	
	// Steering now, -1..1.
	public float steer;
	
	// A device tilt of 0.5 steers fully.
	private const float deviceSteerMultiplier = 2.0f;
	
	private bool hasControl = true;
	private bool isSpeedReduced;
	private bool isForceTurn;
	private float forceTurnDirection;
	private GameObject cargo;
	
	void FixedUpdate()
	{
		// Throttle and steer wait for GO (Countdown starts the race).
		if (!hasControl || rigidbody.isKinematic || !LevelModel.Instance.raceStarted)
		{
			return;
		}
		
		float throttle;
		if (Application.isWebPlayer || Application.isEditor)
		{
			steer = Input.GetAxis("Horizontal");
			throttle = Input.GetAxis("Vertical");
		}
		else
		{
			steer = Mathf.Clamp(-Input.acceleration.y * deviceSteerMultiplier, -1.0f, 1.0f);
			throttle = Input.touchCount > 0 ? 1.0f : 0.0f;
		}
		if (isForceTurn)
		{
			steer = forceTurnDirection;
		}
		
		float dt = Time.deltaTime;
		Vector3 velocity = rigidbody.velocity;
		float speed = Vector3.Dot(velocity, transform.forward);
		float speedBefore = Mathf.Abs(speed);
		
		if (throttle * speed < 0)
		{
			speed += throttle * BreakMultiplyer * dt;
		}
		else if (throttle > 0)
		{
			speed += throttle * AccelerationMultiplyer * dt;
		}
		else if (throttle < 0)
		{
			speed += throttle * AccelerationMultiplyerReverse * dt;
		}
		
		// Over the limit (a boost, or entering a slow zone) the truck brakes down to it and never gains speed there.
		float limit = isSpeedReduced ? topSpeedReduced : topSpeed;
		if (Mathf.Abs(speed) > limit)
		{
			speed = Mathf.Sign(speed) * Mathf.Max(limit, Mathf.Min(Mathf.Abs(speed) - BreakMultiplyer * dt, speedBefore));
		}
		
		float speedFactor = topSpeed > 0 ? Mathf.Clamp01(Mathf.Abs(speed) / topSpeed) : 0;
		float turn = Mathf.Lerp(maximumTurn, minimumTurn, speedFactor) * steer * dt;
		Vector3 euler = transform.eulerAngles;
		transform.eulerAngles = new Vector3(euler.x, euler.y + turn, euler.z);
		
		rigidbody.velocity = transform.forward * speed + Vector3.up * velocity.y;
	}
	
	public void EnableTruckForceSpeedReduction()
	{
		isSpeedReduced = true;
	}
	
	public void DisableTruckForceSpeedReduction()
	{
		isSpeedReduced = false;
	}
	
	public void TruckForceTurnEnable(int direction)
	{
		isForceTurn = true;
		forceTurnDirection = direction;
	}
	
	public void TruckForceTurnDisable()
	{
		isForceTurn = false;
	}
	
	public void MinigameControlStart()
	{
		hasControl = false;
		steer = 0;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
	}
	
	public void MinigameControlEnd()
	{
		rigidbody.isKinematic = false;
		hasControl = true;
	}
	
	public void DriveTo(Transform[] nodes, GameObject notifier, iTween.EaseType easeType)
	{
		GetComponent<TruckDriveToWaypoint>().SetTargetWaypoints(nodes, notifier, easeType);
	}
	
	public void StopDriving()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	public void attachCargo(GameObject cargoPrefab, bool success)
	{
		if (!success || cargoPrefab == null)
		{
			return;
		}
		releaseCargo();
		cargo = Instantiate(cargoPrefab, truckGO.position, truckGO.rotation) as GameObject;
		cargo.transform.parent = truckGO;
	}
	
	public bool hasFunnyCargo()
	{
		return cargo != null;
	}
	
	public void releaseCargo()
	{
		if (cargo != null)
		{
			Destroy(cargo);
		}
		cargo = null;
	}
}
