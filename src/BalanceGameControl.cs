/*
 * Runs a timed tilt-balance round: input moves and clamps an angle, and the round ends in success
 * after enough green-band time, major fail after enough red-band time, or, at time-out, by whether
 * the angle is green. Start disables it until OnIntroEffectsDone sends OnGameStart, and input and
 * the clock wait for OnBalanceUIStarted. The angle, the time left and results go out by
 * SendMessage on the same GameObject.
 */
using UnityEngine;
using System.Collections;

public class BalanceGameControl : MonoBehaviour
{
	/// <summary>
	/// Accelerometer gain; with the factor of 10 in HandleInput, a y reading of 0.5 at the default
	/// 2 moves the angle by 10 degrees per second.
	/// </summary>
	public float deviceTurnMultiplier = 2.0f;
	
	/// <summary>
	/// Starting tilt in degrees, kept in startAngle; a value beyond the limits, like the default
	/// 90, is reported as is on intro and clamped to 45 on the first input frame.
	/// </summary>
	public float angle = 90.0f;
	public float angleSpeed = 30.0f;
	public float angleLimitMinimum = -45.0f;
	public float angleLimitMaximum = 45.0f;
	public float angleSuccessMinimum = -5.0f;
	public float angleSuccessMaximum = 5.0f;
	public float angleFailMinimum = 20.0f;
	public float angleFailMaximum = 45.0f;
	public float timeHowLongToPlay = 5.0f;
	/// <summary>
	/// Green and red times are totals, not streaks: they are never reset on leaving a band, so 0.6
	/// s then 0.4 s in green reach 1.0 and succeed.
	/// </summary>
	public float timeForSuccess = 1.0f;
	public float timeForFail = 1.0f;
	protected bool isGameInitialized = false;
	protected bool isGameCompleted = false;
	protected bool isInteractionEnabled = false;
	protected float timeCounter = 0.0f;
	protected float timeInSuccess = 0.0f;
	protected float timeInFail = 0.0f;
	protected bool gameSuccess = false;
	public bool _greenActive = false;
	public bool _redActive = false;
	public bool _greyActive = false;
	/// <summary>
	/// Bands still update but the timers stop, so only time-out or autoSuccess can end the round.
	/// </summary>
	public bool skipCheckProgress = false;
	public bool autoSuccess = false;
	
	public MiniGameHUDInfo minigameHUD;
	
	private AudioSource audio_source;
	private AudioClip sound;
	
	float startAngle = 0;
	
	// Use this for initialization
	void Start()
	{
		// Disabled so Update does nothing until the intro effects report done.
		this.enabled = false;
		startAngle = angle;
	}
	
	void OnIntroEffectsDone()
	{
		this.enabled = true;
		isGameInitialized = true;
		
		SendMessage("OnGameStart");
		
		angle = startAngle;
		
		//initialize the balance ui
		ReportAngle(angle);
	}
	
	// Update is called once per frame
	void Update()
	{
		// The clock waits for the balance UI to finish fading in, and stops once a result is
		// reached.
		if (!isInteractionEnabled || isGameCompleted)
		{
			return;
		}
		
		HandleInput();
		
		CheckIfGameShouldEnd();
		
		float timeLeft = timeHowLongToPlay - timeCounter;
		if (timeLeft < 0.0f)
		{
			timeLeft = 0.0f;
		}
		SendMessage("TimeUpdate", timeLeft);
	}
	
	void CheckIfGameShouldEnd()
	{
		if (autoSuccess)
		{
			GameSuccess();
			return;
		}
		
		// A result from one check sets isGameCompleted, so the later checks in the same frame
		// return at once.
		CheckIfSuccess();  //green
		CheckIfMajorFail();   //red
		CheckIfFail();   //gray
	}
	
	void CheckIfSuccess()
	{
		if (isGameCompleted)
		{
			return;
		}
		
		_greenActive = (angle >= angleSuccessMinimum && angle <= angleSuccessMaximum) ? true : false;
		if (skipCheckProgress)
		{
			return;
		}
		
		if (_greenActive)
		{
			timeInSuccess += Time.deltaTime;
			if (timeInSuccess >= timeForSuccess)
			{
				GameSuccess();
			}
		}
	}
	
	void CheckIfMajorFail()
	{
		if (isGameCompleted)
		{
			return;
		}
		
		_redActive = (angle >= angleFailMinimum && angle <= angleFailMaximum) ? true : false;
		if (skipCheckProgress)
		{
			return;
		}
		
		if (_redActive)
		{
			timeInFail += Time.deltaTime;
			if (timeInFail >= timeForFail)
			{
				GameMajorFail();
			}
		}
	}
	
	void CheckIfFail()
	{
		if (isGameCompleted)
		{
			return;
		}
		
		timeCounter += Time.deltaTime;
		
		// At time-out with the defaults, an angle of 3 ends in success and an angle of 10 in fail.
		if (timeCounter >= timeHowLongToPlay)
		{
			if (_greenActive)
			{
				GameSuccess();
			}
			else
			{
				GameFail();
			}
		}
	}
	
	void HandleInput()
	{
		//if Mobile
		if (Input.acceleration.y != 0)
		{
			angle += -(Input.acceleration.y * deviceTurnMultiplier * Time.deltaTime * 10);
		}
		
		//Input from web player
		if (Application.isWebPlayer || Application.isEditor)
		{
			angle += Input.GetAxis("Horizontal") * Time.deltaTime * angleSpeed;
		}

		// Clamped after both inputs, so their sum stays within the limits.
		if (angle > angleLimitMaximum)
		{
			angle = angleLimitMaximum;
		}
		else if (angle < angleLimitMinimum)
		{
			angle = angleLimitMinimum;
		}
		
		ReportAngle(angle);
	}
	
	void ReportAngle(float angle)
	{
		SendMessage("OnBalanceAngle", angle);
	}
	
	void GameMajorFail()
	{
		// The sound plays 0.6 s later; the HUD gets 3 for major fail, 2 for fail and 1 for
		// success.
		StartCoroutine(PlaySound(false,0.6f));
		minigameHUD.EndGameResult(3);
		SendMessage("OnGameMajorFail");
		GameEnd();
	}
	
	void GameFail()
	{
		StartCoroutine(PlaySound(false,0.6f));
		minigameHUD.EndGameResult(2);
		SendMessage("OnGameFail");
		GameEnd();
	}
	
	void GameSuccess()
	{
		StartCoroutine(PlaySound(true,0.6f));
		minigameHUD.EndGameResult(1);
		SendMessage("OnGameSuccess");
		GameEnd();
	}
	
	void OnBalanceUIStarted()
	{
		isInteractionEnabled = true;
	}
	
	void GameEnd()
	{
		if (isGameCompleted)
		{
			return;
		}
		
		// The guard above stops a second end in the same frame; ResetGame clears it for a replay.
		isGameCompleted = true;
		isInteractionEnabled = false;
		
		SendMessage("OnGameEnd");
		
		// Only this message may have no receiver without Unity logging an error.
		SendMessage("OnFinished", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnBalanceUIEnded()
	{
		if (!this.enabled)
		{
			return;
		}
		
		this.enabled = false;
		isGameInitialized = false;
	}
	
	void ResetGame()
	{
		isGameCompleted = false;
		isInteractionEnabled = false;
		isGameInitialized = false;
		this.enabled = false;
		
		timeCounter = 0.0f;
		timeInSuccess = 0.0f;
		timeInFail = 0.0f;
		gameSuccess = false;
	}
	
	private IEnumerator PlaySound(bool gameSuccess,float delay)
	{
		
		yield return new WaitForSeconds(delay);
		
		// The AudioSource is added with the first played result and used for the later ones.
		if (audio_source == null)
			audio_source = gameObject.AddComponent("AudioSource") as AudioSource;
		
		if(gameSuccess)
			sound = Resources.Load("Sound/Success_minigame") as AudioClip;
		else
			sound = Resources.Load("Sound/Fail_minigame") as AudioClip;	
		
		audio_source.PlayOneShot(sound,SoundLevels.MinigameFailed);
	}
}
