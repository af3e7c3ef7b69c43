using UnityEngine;

/// <summary>
/// The game's state for the whole run: the player's choices, the race's times and counters, and
/// the flags the menus and the race share.
/// </summary>
public class LevelModel
{
	public enum TruckTypes
	{
		WHEEL_3,
		WHEEL_4
	}
	
	public enum TrackTypes
	{
		TRACK_1,
		TRACK_2
	}
	
	static LevelModel _instance;
	
	public static LevelModel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LevelModel();
			}
			return _instance;
		}
	}
	
	// Choices and menu flow
	public string language = "EN";
	public bool hasStartedApplication;
	public TruckTypes truckType = TruckTypes.WHEEL_4;
	public TrackTypes trackType = TrackTypes.TRACK_1;
	public string mailTo = string.Empty;
	public bool postedScore;
	public bool isLocalVersion;
	public bool fromScore;
	public bool isSavingGhost;
	public bool hasCompletedGame;
	
	// GUIEnterName saves these so the form is filled in next time.
	public string playerName = PlayerPrefs.GetString("Username", string.Empty);
	public string playerEmail = PlayerPrefs.GetString("Useremail", string.Empty);
	
	// The race
	public float totalTime;
	public float bestLapTime;
	public float lapTime;
	public int currentLap;
	public int playerPosition;
	public int totalNumOfLaps = 3;
	public int costOfCrash;
	public int timesFallOver;
	public int SASCounter;
	public bool playingMiniGame;
	public bool rotateWheels = true;
	public bool isPaused;
	public string lastPanel = string.Empty;
	public bool raceStarted;
	// While true the race clock (WaypointHandler) stands still.
	public bool pauseTime = true;
	
	public string pathToFiles
	{
		get { return Application.persistentDataPath; }
	}
	
	public void ResetGame()
	{
		totalTime = 0;
		bestLapTime = 0;
		lapTime = 0;
		currentLap = 0;
		costOfCrash = 0;
		timesFallOver = 0;
		SASCounter = 0;
		playingMiniGame = false;
		rotateWheels = true;
		isPaused = false;
		raceStarted = false;
		pauseTime = true;
	}
	
	public void StartRace()
	{
		raceStarted = true;
		pauseTime = false;
		SendToGhostManager("OnRaceStarted");
	}
	
	public void CompleteRace()
	{
		pauseTime = true;
		hasCompletedGame = true;
		SendToGhostManager("OnRaceFinished");
	}
	
	public void CompletedSAS()
	{
		SASCounter++;
	}
	
	public void StartMiniGame()
	{
		playingMiniGame = true;
	}
	
	public void EndMiniGame()
	{
		playingMiniGame = false;
	}
	
	void SendToGhostManager(string message)
	{
		GhostManager ghostManager = Object.FindObjectOfType(typeof(GhostManager)) as GhostManager;
		if (ghostManager != null)
		{
			ghostManager.SendMessage(message);
		}
	}
}
