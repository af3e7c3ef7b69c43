/*
 * Shows localized intro and result text for a minigame, records analytics, and broadcasts when
 * each overlay is done. AnimateInCamera sets the intro text, logs a page view and runs
 * ShowOverlay. OnOutroEffectsStart calls AnimateOutCamera, which uses the result stored by
 * EndGameResult to pick success or fail text and the analytics event, then runs ShowOverlay again.
 * HideOverlay broadcasts OnIntroEffectsDone after the intro and OnOutroEffectsDone after the
 * outro, except for game 2. The component stays disabled from Start until AnimateInCamera, and
 * again after Finished.
 */
using System.Collections;
using UnityEngine;

public class MiniGameHUDInfo : MonoBehaviour
{
	private float _timeShow;

	private float _timeDelay;

	private bool _isShowingOverlay;

	/// <summary>
	/// Result code from EndGameResult: 1 is success, 2 fail, 3 major fail. Any other value shows
	/// fail text and logs no result event.
	/// </summary>
	private int _gameSuccess;

	public int gameIndex;

	/// <summary>
	/// Keeps the configured index for the result events after Start maps game 6 onto game 3's text
	/// and folder.
	/// </summary>
	private int analyticsIndex;

	private float timeCounter;

	private bool isIntro;

	private SpriteText headerText;

	private SpriteText bodyText;

	private string folderPath = "GUI/InGame/";

	public Texture2D start3;

	public Texture2D endSuccess3;

	public Texture2D endFail3;

	public Texture2D start4;

	public Texture2D endSuccess4;

	public Texture2D endFail4;

	public Texture2D start3_De;

	public Texture2D endSuccess3_De;

	public Texture2D endFail3_De;

	public Texture2D start4_De;

	public Texture2D endSuccess4_De;

	public Texture2D endFail4_De;

	public float ShowTimeStart = 3f;

	public float ShowDelayStart = 3f;

	public float ShowTimeEnd = 3f;

	public float ShowDelayEnd = 3f;

	private void Start()
	{
		// Game 6 reuses game 3's phrases and folder. With a 3-wheel truck, folderPath becomes
		// "GUI/InGame/Game 3/3wheel", while analyticsIndex stays 6.
		if (this.gameIndex == 6)
		{
			this.analyticsIndex = this.gameIndex;
			this.gameIndex = 3;
		}
		else
		{
			this.analyticsIndex = this.gameIndex;
		}
		base.useGUILayout = false;
		// Disabled so that Update does not run until AnimateInCamera enables it.
		base.enabled = false;
		string truckName = (LevelModel.Instance.truckType != LevelModel.TruckTypes.WHEEL_3) ? "4wheel" : "3wheel";
		this.folderPath = this.folderPath + "Game " + this.gameIndex + "/" + truckName;
		// Requires scene objects FEEDBACK/Header and FEEDBACK/Body that carry SpriteText.
		this.headerText = GameObject.Find("FEEDBACK/Header").GetComponent<SpriteText>();
		this.bodyText = GameObject.Find("FEEDBACK/Body").GetComponent<SpriteText>();
	}

	private void Update()
	{
		if (!this._isShowingOverlay)
		{
			return;
		}
		this._timeDelay -= Time.deltaTime;
		this._timeShow -= Time.deltaTime;
		if (this._isShowingOverlay && this._timeShow < 0f)
		{
			this.HideOverlay();
		}
	}

	private void ResetGame()
	{
	}

	private void AnimateInCamera()
	{
		this.isIntro = true;
		base.enabled = true;
		// Only game 2 has separate phrases for 4-wheel trucks, under keys ending in _4WHEEL. For
		// example, game 2 on a 4-wheel truck reads GAME2_ACTIVATE_HEADER_4WHEEL.
		if (this.gameIndex == 2)
		{
			if (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3)
			{
				this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_HEADER");
				this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_BODY");
			}
			else
			{
				this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_HEADER_4WHEEL");
				this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_BODY_4WHEEL");
			}
		}
		else
		{
			this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_HEADER");
			this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_ACTIVATE_BODY");
		}
		// The page path uses gameIndex, so a game configured as 6 is logged here as 3.
		Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType + "/Minigame/" + this.gameIndex);
		base.StartCoroutine(this.ShowOverlay(this.ShowDelayStart, this.ShowTimeStart));
	}

	private void OnOutroEffectsStart()
	{
		this.AnimateOutCamera();
	}

	private void AnimateOutCamera()
	{
		// isIntro acts as a one-shot guard: once cleared, any repeated call returns at once until
		// AnimateInCamera runs again.
		if (!this.isIntro)
		{
			return;
		}
		this.isIntro = false;
		if (this.gameIndex == 2)
		{
			if (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3)
			{
				if (this._gameSuccess == 1)
				{
					this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_HEADER");
					this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_BODY");
				}
				else
				{
					this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_HEADER");
					this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_BODY");
				}
			}
			else if (this._gameSuccess == 1)
			{
				this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_HEADER_4WHEEL");
				this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_BODY_4WHEEL");
			}
			else
			{
				this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_HEADER_4WHEEL");
				this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_BODY_4WHEEL");
			}
		}
		else if (this._gameSuccess == 1)
		{
			this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_HEADER");
			this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_SUCCESS_BODY");
		}
		else
		{
			this.headerText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_HEADER");
			this.bodyText.Text = Localization.Instance.GetLocalizedPhrase("GAME" + this.gameIndex + "_FAIL_BODY");
		}
		// Analytics run only for codes 1 to 3, so if EndGameResult was never called the player
		// sees fail text but nothing is logged.
		if (this._gameSuccess == 1)
		{
			this.OnGameSuccessAnalytics();
		}
		else if (this._gameSuccess == 2)
		{
			this.OnGameFailAnalytics();
		}
		else if (this._gameSuccess == 3)
		{
			this.OnGameMajorFailAnalytics();
		}
		base.StartCoroutine(this.ShowOverlay(this.ShowDelayEnd, this.ShowTimeEnd));
	}

	/// <summary>
	/// Example event value: "&lt;trackType&gt; Minigame 6". The page view adds "/Success" to the
	/// shared path.
	/// </summary>
	private void OnGameSuccessAnalytics()
	{
		// Same path as the intro page view, but built with analyticsIndex, so game 6 ends in
		// "/Minigame/6".
		string category = Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType + "/Minigame/" + this.analyticsIndex;
		string action = "Minigame";
		string label = "Win";
		string value = LevelModel.Instance.trackType.ToString() + " Minigame " + this.analyticsIndex;
		Google.analytics.logPageView(category + "/Success");
		Google.analytics.logEvent(category, action, label, value);
	}

	private void OnGameFailAnalytics()
	{
		string category = Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType + "/Minigame/" + this.analyticsIndex;
		string action = "Minigame";
		string label = "FailNormal";
		string value = LevelModel.Instance.trackType.ToString() + " Minigame " + this.analyticsIndex;
		Google.analytics.logPageView(category + "/FailNormal");
		Google.analytics.logEvent(category, action, label, value);
	}

	private void OnGameMajorFailAnalytics()
	{
		string category = Application.platform + "/" + LevelModel.Instance.language + "/GameRace/" + LevelModel.Instance.trackType + "/Minigame/" + this.analyticsIndex;
		string action = "Minigame";
		string label = "FailMajor";
		string value = LevelModel.Instance.trackType.ToString() + " Minigame " + this.analyticsIndex;
		Google.analytics.logPageView(category + "/FailMajor");
		Google.analytics.logEvent(category, action, label, value);
	}

	public void EndGameResult(int success)
	{
		this._gameSuccess = success;
	}

	/// <summary>
	/// Hides the labels' renderers for delay seconds, shows them for showTime seconds, then calls
	/// HideOverlay. With the default 3 and 3, the text appears 3 s after the call and clears at 6
	/// s.
	/// </summary>
	private IEnumerator ShowOverlay(float delay, float showTime)
	{
		this.headerText.BroadcastMessage("SetRendererState", false, SendMessageOptions.DontRequireReceiver);
		this.bodyText.BroadcastMessage("SetRendererState", false, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(delay);
		this.headerText.BroadcastMessage("SetRendererState", true, SendMessageOptions.DontRequireReceiver);
		this.bodyText.BroadcastMessage("SetRendererState", true, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(showTime);
		this.HideOverlay();
	}

	private void HideOverlay()
	{
		this.headerText.Text = string.Empty;
		this.bodyText.Text = string.Empty;
		this._isShowingOverlay = false;
		// After the intro overlay isIntro is still true here, since only AnimateOutCamera clears
		// it.
		if (this.isIntro)
		{
			base.BroadcastMessage("OnIntroEffectsDone");
		}
		else if (this.gameIndex != 2)
		{
			base.BroadcastMessage("OnOutroEffectsDone");
		}
	}

	private void Finished()
	{
		base.enabled = false;
	}
}
