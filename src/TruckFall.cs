/*
 * Watches the truck's speed and steering each LateUpdate. Holding a hard turn above the speed
 * threshold for steerTimeUntilFlip seconds freezes the body and starts a balance minigame through
 * LevelModel and SendMessage. Once the game reports success or failure, an outro timer runs, and
 * then the truck either resumes with its saved velocity or tips toward one side. A non-zero
 * savedVelocity marks a minigame in progress. After each trigger, currentFlipResetTime must count
 * back to zero, which happens only while the body is not kinematic, before another trigger can
 * occur.
 */
using UnityEngine;



public class TruckFall : MonoBehaviour
{
	
	/// <summary>
	/// Seconds the current hard turn has been held; it returns to zero as soon as any trigger
	/// condition lapses.
	/// </summary>
	public float steerCounterReadonly = 0.0f;

	/// <summary>
	/// Cooldown in seconds. A trigger requires exactly zero.
	/// </summary>
	public float currentFlipResetTime;
	
	Vector3 defaultMassPosition;
	
	public float timeUntilFlipEnable;
	/// <summary>
	/// Compared with the absolute steer value. Start overwrites it with 0.70 outside the web
	/// player.
	/// </summary>
	public float turnSpeedThreshold;
	public float truckSpeedThreshold;
	
	public float steerTimeUntilFlip;
	
	//public variables
	public Transform rightSide;
	public Transform leftSide;
	public bool IsEnabled = true;
	
	
	

	
	Vector3 savedVelocity;
	/// <summary>
	/// The sign picks the side the truck tips toward if the minigame fails.
	/// </summary>
	float savedSteer;
	
	#region DEBUG
	
	public float steerReadonly;
	bool minigameSuccess = false;
	
	bool hasActivatedGame = false;
	bool hasActivatedCountdown = false;
	
	bool isAnimateOut = false;
	
	/// <summary>
	/// Set to 5 when the minigame starts, but it only counts down after OnOut sets it to 3.5.
	/// </summary>
	float timeMinigameDisplay = 0.0f;
	float startAngle;
	
	public float truckSpeedReadonly;
	
	public Truck truck;

    private int numOfPlays = 0;
    public int maxiumNumOfPlays = 2;
	
	#endregion
	
	
	
	
	//===============================
	// RESET GAME
	//===============================
	void ResetGame()
	{
		// Also reached through the ResetGame broadcast in MinigameCallback, which includes this
		// component.
		hasActivatedGame = false;
		hasActivatedCountdown = false;
		
		isAnimateOut = false;
		
		minigameSuccess = false;
	}
	
	//===============================
	// START
	//===============================
	void Start()
	{
		// Kept so that InitializeTruckFall receives the starting balance angle each time a
		// minigame starts.
		startAngle = this.GetComponent<BalanceGameControl>().angle;
		steerCounterReadonly = 0.0f;
		
		// Starts in cooldown, so no minigame can trigger during the first timeUntilFlipEnable
		// seconds of non-kinematic driving.
		currentFlipResetTime = timeUntilFlipEnable;

		if(!Application.isWebPlayer)
			turnSpeedThreshold	=	0.70f;
	}
	
	//===============================
	// SETUP THE DEFAULT POSITION
	//===============================
	public void SetupDefualtPosition(Vector3 center)
	{
		// Restored by FlipTruck after a failed minigame has moved the center of mass.
		defaultMassPosition = center;
	}
	
	//===============================
	// LATEUPDATE
	//===============================
	void LateUpdate()
	{
		steerReadonly = truck.steer;
		truckSpeedReadonly = this.rigidbody.velocity.magnitude;
		
		CheckTurnThreshold();
	}
	
	//===============================
	// CHECK
	//===============================
	void CheckTurnThreshold()
	{
		if(!IsEnabled)
			return;
			
		#region COUNTER
		
		// With a threshold of 0.7, a steer of -0.8 at enough speed adds to the counter, while 0.6
		// clears it.
		if((truckSpeedReadonly >= truckSpeedThreshold) && (Mathf.Abs(steerReadonly) >= turnSpeedThreshold) && currentFlipResetTime == 0.0f)
		{
			steerCounterReadonly += Time.deltaTime;
			
			if(steerCounterReadonly > steerTimeUntilFlip)
			{
				// Re-arms the cooldown. Because the body becomes kinematic, the timer below stays
				// paused until the minigame ends.
				currentFlipResetTime = timeUntilFlipEnable;

				savedVelocity = this.rigidbody.velocity;
				savedSteer = steerReadonly;
				
				this.rigidbody.isKinematic = true;
			}
		}
		else
		{
			if(steerCounterReadonly > 0.0f)
				steerCounterReadonly = 0.0f;
		}
		
		#endregion
		
		#region TIMER
		
		if(currentFlipResetTime > 0.0f && !this.rigidbody.isKinematic)
		{
			currentFlipResetTime -= Time.deltaTime;
			
			// Clamped to exactly zero because the trigger test compares with 0.0 for equality.
			if(currentFlipResetTime < 0.0f)
				currentFlipResetTime = 0.0f;
		}
		
		#endregion
		
		#region MINIGAME START
		// This runs as a state machine. The first frame starts the minigame, the second sets
		// hasActivatedGame so results are accepted, and after OnOut a 3.5 s countdown ends the
		// minigame.
		if(savedVelocity != Vector3.zero)
		{
			if(!hasActivatedCountdown)
			{
                numOfPlays++;

				LevelModel.Instance.StartMiniGame();
				LevelModel.Instance.rotateWheels = false;
				
				hasActivatedCountdown = true;
				timeMinigameDisplay = 5.0f;
				
				this.SendMessage("AnimateInCamera");
				this.SendMessage("OnStartIntroEffect");
				this.SendMessage("InitializeTruckFall", startAngle);
				
				Speedmeter _SM = FindObjectOfType(typeof(Speedmeter)) as Speedmeter;
				_SM.Hide();
			}
			else if(hasActivatedCountdown && !hasActivatedGame)
			{
				hasActivatedGame = true;
			}
			else if(isAnimateOut)
			{
				timeMinigameDisplay -= Time.deltaTime;
				
				if(timeMinigameDisplay < 0.0f)
				{
					isAnimateOut = false;
					
					Speedmeter _SM = FindObjectOfType(typeof(Speedmeter)) as Speedmeter;
					_SM.Show();
					
					this.BroadcastMessage("Finished");
					
					// Restores physics and clears savedVelocity, which ends this state machine.
					MinigameCallback(minigameSuccess);
					
					LevelModel.Instance.rotateWheels = true;
					
					LevelModel.Instance.EndMiniGame();
				}
			}
		}
		#endregion
	}
	
	void OnGameSuccess()
	{
		// Results that arrive before the minigame's second frame are ignored.
		if(!hasActivatedGame)
			return;
		minigameSuccess = true;
		OnOut();
	}
	void OnGameFail()
	{
		if(!hasActivatedGame)
			return;
		minigameSuccess = false;
		OnOut();
	}
	/// <summary>
	/// A major failure is handled exactly like a normal failure here.
	/// </summary>
	void OnGameMajorFail()
	{	
		OnGameFail();
	}
	
	void OnOut()
	{
		// Starts the 3.5 s outro countdown that the minigame block in CheckTurnThreshold runs.
		this.BroadcastMessage("AnimateOutCamera");
		isAnimateOut = true;
		
		timeMinigameDisplay = 3.5f;
	}
	
	
	
	
	/// <summary>
	/// On success the truck resumes with its saved velocity. On failure it counts a fall, moves the
	/// center of mass to rightSide for negative steer or leftSide for positive steer, frees
	/// rotation and disables ForceUp so the truck tips. A steer of exactly zero takes neither
	/// branch and leaves the body kinematic.
	/// </summary>
	void MinigameCallback(bool outcome)
	{
		this.BroadcastMessage("ResetGame");
		
		if(outcome)
		{
			this.rigidbody.isKinematic = false;
			this.rigidbody.velocity = savedVelocity;
			this.rigidbody.angularDrag = 0.0f;
		}
		else
		{
			if(savedSteer < 0.0f)
			{
				this.rigidbody.angularDrag = 0.0f;
				LevelModel.Instance.timesFallOver ++;
				
				this.rigidbody.isKinematic = false;
				this.rigidbody.velocity = savedVelocity;
				this.rigidbody.centerOfMass = rightSide.localPosition;
				this.rigidbody.constraints = RigidbodyConstraints.None;
				this.truck.GetComponent<ForceUp>().enabled = false; 
			}
			else if(savedSteer > 0.0f)
			{
				this.rigidbody.angularDrag = 0.0f;
				LevelModel.Instance.timesFallOver ++;
				
				this.rigidbody.isKinematic = false;
				this.rigidbody.velocity = savedVelocity;
				this.rigidbody.centerOfMass = leftSide.localPosition;
				this.rigidbody.constraints = RigidbodyConstraints.None;
				this.truck.GetComponent<ForceUp>().enabled = false; 
			}
		}
		
		// Clearing this also lets the cooldown timer run again once the body is non-kinematic.
		savedVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// Undoes a tip-over: re-enables ForceUp, locks X and Z rotation, restores the default center
	/// of mass, damps spin with angular drag 500, and broadcasts the message TruckTexturesSwap uses
	/// to restore its materials.
	/// </summary>
	void FlipTruck()
	{
		this.truck.GetComponent<ForceUp>().enabled = true; 
		
		Debug.Log("RESET FLIP");
		
		this.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		this.rigidbody.centerOfMass = defaultMassPosition;
		this.rigidbody.angularDrag = 500.0f;
		
		this.BroadcastMessage("OnOutroAnimationDone");
	}
}
