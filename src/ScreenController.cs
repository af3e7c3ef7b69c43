using UnityEngine;
using System;

public class ScreenController : MonoBehaviour
{
	public UIPanelManager manager = null;
	public GUIScreenSaver screenSaver;
	public float timeToShowScreensaver = 1;
	private float timeSinceInteraction;
	public string language;
	
	private Vector3 lastMouse = Vector3.zero;
	
	void Awake()
	{
		// Cleared in Awake so the panel manager brings in no default panel before Start picks one.
		manager.initialPanel = null;
	}

	public GameObject startScreen;
	public GameObject scoreScreen;
	public GameObject languageScreen;

	// Use this for initialization
	void Start()
	{
		// disable the screen saver...
		iPhoneSettings.screenCanDarken = false;

		// if the application starts ignore all initial panels and instantly bring in our desired one
		if (LevelModel.Instance.hasCompletedGame)
		{
			// A finished game opens on the score screen, a returning player on the start screen,
			// and a first launch on language selection.
			manager.BringInImmediate("09 GUI Score");
		}
		else if (LevelModel.Instance.hasStartedApplication)
		{
			manager.BringInImmediate("01 GUI Start");
		}
		else
		{
			manager.BringInImmediate("00 GUI Language");
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// A touch, a mouse move or the saver itself starts the idle time again.
		if (Input.touchCount > 0 || Input.mousePosition != lastMouse || screenSaver.gameObject.activeInHierarchy)
		{
			timeSinceInteraction = 0;
			lastMouse = Input.mousePosition;
		}
		else
		{
			timeSinceInteraction += Time.deltaTime;
		}

		if (timeSinceInteraction > timeToShowScreensaver)
		{
			screenSaver.lastScreen = manager.CurrentPanel.name;
			manager.BringIn("11 GUI ScreenSaver");
		}
	}
}

#region
[System.Serializable]
public class ScreenList
{
	/// <summary>
	/// The values run from 0 to 11 and follow the numeric prefixes of the panel names, such as "00
	/// GUI Language" and "09 GUI Score".
	/// </summary>
	public enum screens
	{
		LANGUAGE = 0,
		START = 1,
		TRUCKS = 2,
		CONTACT = 3,
		FEATURES = 4,
		HIGHSCORE = 5,
		HOWTO = 6,
		LOADING = 7,
		ENTERNAME = 8,
		SCORE = 9,
		LEGAL=10,
		SCREENSAVER = 11
	}

}
#endregion;
