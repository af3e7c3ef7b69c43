/*
 * Runs a timed minigame sequence. When LevelModel's SASCounter equals SASIndex, it starts the
 * minigame and takes control of the truck, waits timeUntilStart, then brings in the camera and the
 * intro effect. Success or failure messages move the camera out. Finished ends the minigame and
 * removes the parent object, but on failure it first forces the truck to turn one way for
 * timeWrongSteer.
 */
using UnityEngine;

public class MiniGameTriggerStartGame : MonoBehaviour {
	public int SASIndex;
	
	public float timeUntilStart;
	public float timeGameStart;
	public float timeWrongSteer;
	
	private Truck truck;
	private bool isActive;
	private bool hasBeenPlayed;
	private bool minigameSuccess;
	private bool minigameComplete;
	
	private bool isTimeToStart;
	private bool isWrongSteer;
	private float timeToCount;

	private LevelModel.TrackTypes realTrackType;
	
	private void Start() {
		
		// Only the last character of the level name selects the track. A name that does not end in
		// 1 or 2 leaves realTrackType at its default value.
		string currentAreaStr = Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 1, 1);
		switch (currentAreaStr) {
		case "1":
				realTrackType = LevelModel.TrackTypes.TRACK_1;
				break;
			case "2":
				realTrackType = LevelModel.TrackTypes.TRACK_2;
				break;
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (isActive)
			return;
		
		if (other.gameObject.tag != "Player")
			return;
		
		OnTruckEntered(other.GetComponent<Truck>());
	}
	
	private void OnTruckEntered(Truck truck)
	{
		
		this.truck = truck;
	}
	
	private void OnGameStart()
	{	
		if (this.isActive)
			return;
		
		hasBeenPlayed = true;
		isActive = true;
		
		LevelModel.Instance.StartMiniGame();
		
		// truck is set when the player enters the trigger, so that entry has to come before the
		// counter matches.
		truck.MinigameControlStart();
		
		isTimeToStart = true;
		timeToCount = timeUntilStart;
	}
	
	private void StartAnimation()
	{	
		SendMessage("AnimateInCamera");
		SendMessage("OnStartIntroEffect");
		
		timeToCount = timeGameStart;
	}
	
	private void GameEnd()
	{	
		SendMessage("AnimateOutCamera");
	}
	
	private void GameEndComplete()
	{
			
	}
	
	private void Finished()
	{	
		
		LevelModel.Instance.CompletedSAS();
		
		LevelModel.Instance.EndMiniGame();
		
		truck.MinigameControlEnd();
		
		// On track 2, CompletedSAS is called a second time and the run always counts as a success,
		// so no wrong steer follows.
		if (realTrackType == LevelModel.TrackTypes.TRACK_2) {
			LevelModel.Instance.CompletedSAS();
			minigameSuccess = true;
		}
		
		
		if (!minigameSuccess) {
			
			// Random.Range with ints excludes the upper bound, so this gives -1 or 0, which map to
			// -1 or 1.
			int direction = UnityEngine.Random.Range(-1, 1);
			if (direction < 0) {
				direction = -1;
			}
			else
				direction = 1;
			
			truck.TruckForceTurnEnable(direction);	
			timeToCount = timeWrongSteer;
			isWrongSteer = true;	
			
		} else {
		
			Destroy (this.transform.parent.gameObject);
		}
		
	}
	
	private void OnGameSuccess()
	{
		minigameSuccess = true;
		
		GameEnd();
	}
	
	private void OnGameFail()
	{
		minigameSuccess = false;
		
		GameEnd();
	}
	
	private void OnGameMajorFail() {
		OnGameFail();
	}
	
	private void Update()
	{
		// hasBeenPlayed keeps the game from starting again once it has run.
		if (!isActive && !hasBeenPlayed && LevelModel.Instance.SASCounter == SASIndex)  {
			OnGameStart();	
		}
		
		if (isActive) {
			if (isTimeToStart) {
				timeToCount -= Time.deltaTime;
				if (timeToCount < 0)
				{
					isTimeToStart = false;
					StartAnimation();
				}
			}
			if (isWrongSteer) {
				timeToCount -= Time.deltaTime;
				if (timeToCount < 0)
				{
					isWrongSteer = false;
					truck.TruckForceTurnDisable();
					Destroy (this.transform.parent.gameObject);
				}
			}
		}
		
	}
}
