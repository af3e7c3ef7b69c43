/*
 * Runs the ghost race for a level. At start it reads a saved ghost file, if one exists, into an
 * AnimationClip. When a race starts it begins recording and plays that clip. When the race
 * finishes it stops both and, if the run beat the stored best time, saves the time, the truck type
 * and the recorded data.
 */
using UnityEngine;

public class GhostManager : MonoBehaviour {
	
	private const string preferenceScore = "BestGhostScore";
	
	public GhostRecorder recorder;
	public GhostPlayback playback;
	
	private AnimationClip bestRaceGhostClip;
	
	private string filePath;
	
	// Use this for initialization 
	// OnSerialized runs twice, which is why we use Start instead of Awake.
	void Start () {
		
		// The file name and the score key use only the last character of the loaded level name, so
		// levels named "Track1" and "Level1" would share one ghost file and one best time.
		filePath = LevelModel.Instance.pathToFiles + "/ghost_" + Application.loadedLevelName[Application.loadedLevelName.Length-1];
		Debug.Log("Grab ghost file for saving and reading: " + filePath);
		
		if (System.IO.File.Exists(filePath))
		{
			//Filepath to the XML-file
			string xmlString = System.IO.File.ReadAllText (filePath);
			GhostLoader gLoader = new GhostLoader();
			GhostCurves gCurve = gLoader.LoadAnimation(xmlString);
			
			bestRaceGhostClip = CreateAnimationClip(gCurve);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnRaceStarted()
	{
		Debug.Log("GhostManager: OnRaceStarted");
		
		recorder.StartRecording();
		
		if (bestRaceGhostClip != null) {
			playback.StartPlayback(bestRaceGhostClip);
		}
		
	}
	
	private void OnRaceFinished()
	{
		Debug.Log("GhostManager: OnRaceFinished");
		
		recorder.StopRecording();
		
		if (bestRaceGhostClip != null) {
			playback.StopPlayback();
		}
		
		// With no stored score, the default of 1000000 makes any run that converts below it count
		// as a record.
		int timeBestScore 	= PlayerPrefs.GetInt(preferenceScore + "_" + Application.loadedLevelName[Application.loadedLevelName.Length-1], 1000000);
		int timeThisScore 	= TimeConverter.FloatToTimeInt(LevelModel.Instance.totalTime);
		
		Debug.Log("GhostManager: OnRaceFinished best save: " + timeBestScore + ", this run: " + timeThisScore);
		
		// Only a strictly lower time saves, so an equal time keeps the old ghost.
		if (timeThisScore < timeBestScore)
		{
			Debug.Log("   save my time now");
			OnRaceRecord();
		}
		
	}
	
	private void OnRaceRecord()
	{
		Debug.Log("GhostManager: OnRaceRecord");
		
		string playerPrefKey 	= preferenceScore + "_" + Application.loadedLevelName[Application.loadedLevelName.Length-1];
		
		Debug.Log("save player prefs: " + playerPrefKey);
		PlayerPrefs.SetInt(playerPrefKey, TimeConverter.FloatToTimeInt(LevelModel.Instance.totalTime));
		PlayerPrefs.SetString(playerPrefKey + "_TRUCK", LevelModel.Instance.truckType.ToString());
		
		
		Debug.Log("------ S A V I N G   G A M E  ------ ");
		Debug.Log("   Starting at: " + Time.realtimeSinceStartup);
		
		string xmlString = recorder.SerializedData;
		// WriteAllText overwrites any earlier ghost file for this level.
		System.IO.File.WriteAllText (filePath, xmlString);
		
		Debug.Log("------ S A V E D   G A M E  ------");
		Debug.Log("Finished at: " + Time.realtimeSinceStartup);
	}
	
	/// <summary>
	/// Binds each curve to the clip's root transform through the empty path. Rotation is keyed one
	/// quaternion component at a time, in the same order that GhostCurves keeps.
	/// </summary>
	private AnimationClip CreateAnimationClip(GhostCurves curveData) {
		Debug.Log("GhostManager: Creating animation clip!");
		AnimationClip clip = new AnimationClip();
		
		clip.SetCurve("", typeof(Transform), "localPosition.x", curveData.xCurve);
		clip.SetCurve("", typeof(Transform), "localPosition.y", curveData.yCurve);
		clip.SetCurve("", typeof(Transform), "localPosition.z", curveData.zCurve);
	
		clip.SetCurve("", typeof(Transform), "localRotation.x", curveData.xRotationCurve);
		clip.SetCurve("", typeof(Transform), "localRotation.y", curveData.yRotationCurve);
		clip.SetCurve("", typeof(Transform), "localRotation.z", curveData.zRotationCurve);
		clip.SetCurve("", typeof(Transform), "localRotation.w", curveData.wRotationCurve);
		
		return clip;
	}
}
