/*
 * Shows the balance game: it turns a device transform toward each reported angle, prints the time
 * left, and fades a state value in on OnGameStart and out on OnGameEnd. When the fade-in settles
 * it sends OnBalanceUIStarted once, and when the fade-out settles after the end it sends
 * OnBalanceUIEnded; BalanceGameControl uses these to enable input and to disable itself. Start
 * resolves the device and art transforms, swapping a root named Player for its Truck's truckGO.
 */
using UnityEngine;
using System;

public class BalanceGameUI : MonoBehaviour
{
	public int gameIndex;
	public UIPanelManager manager;
	
	public Texture2D textureBackground;
	public Texture2D textureArrow;
	
	public float rotationDeviceSpeed = 10;
	/// <summary>
	/// Axis on which the received angle is applied; the other two local angles are set to zero.
	/// </summary>
	public RotationDeviceAxis rotationDeviceAxis = RotationDeviceAxis.Z;
	public bool isRotationDeviceNegative = true;
	
	/// <summary>
	/// alpha eases toward alphaTo in Update; settling at 1 or 0 raises the started or ended event.
	/// </summary>
	protected float alpha = 0;
	protected float alphaTo = 0;
	
	private float time = 0;
	private float angle = 0;
	
	private bool isGameCompleted = false;
	protected bool isGUIEnabled = false;
	private bool isStarted = false;
	
	/// <summary>
	/// LoadGraphics appends the game and truck, giving "GUI/InGame/Game 2/3wheel" for game 2 on a
	/// three-wheel truck.
	/// </summary>
	private string folderPath = "GUI/InGame/";
	
	private bool balanceUIActive = false;
	private bool isActive;

	private Transform oldChildParent = null;
	private Vector3 oldChildPosition = Vector3.zero;
	private Quaternion oldChildRotation = Quaternion.identity;
	
	private Transform rotationDevice;
	private Transform rotationDeviceArt;
	public Transform rotationDeviceRoot;
	public string rotationDevicePath;
	public LerpParentHelper rotationDeviceArtParentHelper;
	public Transform rotationDeviceArtRoot;
	public string rotationDeviceArtPath;
	
	public SpriteText timeLeftText;
	
	public GameObject background_3wheel;
	public GameObject background_4wheel;
	public GameObject rotationDevice_3wheel;
	public GameObject rotationDevice_4wheel;
	public GameObject descriptionText_3wheel;
	public GameObject descriptionText_4wheel;
	
	void Start()
	{
		useGUILayout = false;
		
		// A root named Player must carry a Truck, whose truckGO is used instead.
		if (rotationDeviceRoot.name == "Player")
		{
			rotationDeviceRoot = rotationDeviceRoot.GetComponent<Truck>().truckGO;
		}
		
		//need to parse the rotationDevice object
		if (!string.IsNullOrEmpty(rotationDevicePath))
		{
			// The path is searched under the root; an empty path means the root itself turns.
			rotationDevice = rotationDeviceRoot.Find(rotationDevicePath).transform;
		}
		else
		{
			rotationDevice = rotationDeviceRoot;
		}
		
		//need to parse data for moving the art.
		if (rotationDeviceArtParentHelper != null)
		{
			if (rotationDeviceArtRoot.name == "Player")
			{
				rotationDeviceArtRoot = rotationDeviceArtRoot.GetComponent<Truck>().truckGO;
			}
			
			if (!string.IsNullOrEmpty(rotationDeviceArtPath))
			{
				rotationDeviceArt = rotationDeviceArtRoot.Find(rotationDeviceArtPath).transform;
			}
			else
			{
				rotationDeviceArt = rotationDeviceArtRoot;
			}
		}
	}
	
	private void LoadGraphics()
	{
		string truckName = (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3) ? "3wheel" : "4wheel";
		folderPath = folderPath + "Game " + gameIndex + "/" + truckName;
		manager.BringIn(gameIndex);
		
		// Only game 2 switches between the 3- and 4-wheel background, device and text objects.
		switch (gameIndex)
		{
		case 1:
			break;
		case 2:
			if (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3)
			{
				background_4wheel.active = false;
				rotationDevice_4wheel.active = false;
				descriptionText_4wheel.active = false;
				
				background_3wheel.active = true;
				rotationDevice_3wheel.active = true;
				descriptionText_3wheel.active = true;
			}
			else
			{
				background_3wheel.active = false;
				rotationDevice_3wheel.active = false;
				descriptionText_3wheel.active = false;
				
				background_4wheel.active = true;
				rotationDevice_4wheel.active = true;
				descriptionText_4wheel.active = true;
			}
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		}
	}
	
	private string convertTimeToString(float time)
	{
		// The whole seconds within a minute, then hundredths. For 4.37, the text is "04:37".
		float seconds = time % 60;
		// Minutes are dropped: 65.5 seconds shows as "05:50".
		float subSeconds = (seconds - Mathf.Floor(seconds)) * 100;
		
		string timeString = String.Empty;
		timeString += Mathf.Floor(seconds) < 10 ? ("0" + Mathf.Floor(seconds).ToString()) : Mathf.Floor(seconds).ToString();
		timeString += ":";
		timeString += Mathf.Floor(subSeconds) < 10 ? ("0" + Mathf.Floor(subSeconds).ToString()) : Mathf.Floor(subSeconds).ToString();
		
		return timeString;
	}
	
	void OnBalanceAngle(float arrowAngle)
	{
		if (isRotationDeviceNegative)
		{
			angle = -arrowAngle;
		}
		else
		{
			angle = arrowAngle;
		}
		
		// LerpAngle takes the short way around, so a z of 350 heading to -20 moves down toward
		// 340; each call covers deltaTime times the speed of the remaining gap.
		switch (rotationDeviceAxis)
		{
		case (RotationDeviceAxis.X):
			rotationDevice.localEulerAngles = new Vector3(Mathf.LerpAngle(rotationDevice.localEulerAngles.x, angle, Time.deltaTime * rotationDeviceSpeed), 0, 0);
			break;
		case (RotationDeviceAxis.Y):
			rotationDevice.localEulerAngles = new Vector3(0, Mathf.LerpAngle(rotationDevice.localEulerAngles.y, angle, Time.deltaTime * rotationDeviceSpeed), 0);
			break;
		case (RotationDeviceAxis.Z):
			rotationDevice.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(rotationDevice.localEulerAngles.z, angle, Time.deltaTime * rotationDeviceSpeed));
			break;
		}
	}
	
	void TimeUpdate(float timeLeft)
	{
		time = timeLeft;
		timeLeftText.Text = convertTimeToString(time);
	}
	
	void Update()
	{
		if (!isActive)
		{
			return;
		}
		
		// Eases part of the way each frame; the clamps keep alpha within 0 and 1.
		alpha = Mathf.SmoothStep(alpha, alphaTo, Time.deltaTime * 12);
		if (alphaTo == 1 && alpha > 1)
		{
			alpha = 1;
		}
		else if (alphaTo == 0 && alpha < 0)
		{
			alpha = 0;
		}
		
		// Once within 0.1 of the target, alpha snaps to it; a fade-in passing 0.9 becomes 1 and
		// starts the UI if it has not started yet.
		bool ani = ((alpha > 0.1 && alphaTo == 0) || (alpha < 0.9 && alphaTo == 1)) ? true : false;
		
		if (ani)
		{
			
		}
		else
		{
			alpha = alphaTo;
			// The ended event needs both a finished fade-out and a completed game.
			if (alpha == 0 && isGameCompleted)
			{
				BalanceUIEnded();
			}
			else if (alpha == 1 && !isStarted)
			{
				BalanceUIStarted();
			}
		}
	}
	
	/// <summary>
	/// Resets the fade and flags so a new round fades in from 0 and can start again.
	/// </summary>
	void OnGameStart()
	{
		this.enabled = true;
		
		alpha = 0;
		alphaTo = 1f;
		
		isStarted = false;
		isGameCompleted = false;
		isActive = true;
		
		SendMessage("OnStartGameEffect", SendMessageOptions.DontRequireReceiver);
		
		LoadGraphics();
	}
	
	/// <summary>
	/// Brings in panel 0, starts the fade-out and sends the art back to its stored place.
	/// </summary>
	void OnGameEnd()
	{
		manager.BringIn(0);
		
		alphaTo = 0;

		isGameCompleted = true;
		
		if (rotationDeviceArtParentHelper != null)
		{
			rotationDeviceArtParentHelper.ResetParent();
		}
	}
	
	void OnStartIntroEffect()
	{
		if (rotationDeviceArtParentHelper != null)
		{
			rotationDeviceArtParentHelper.LerpObjectToNewParent(rotationDeviceArt);
		}
	}
	
	void BalanceUIStarted()
	{
		// balanceUIActive makes started and ended alternate, so repeats of either are ignored.
		if (balanceUIActive)
		{
			return;
		}
		balanceUIActive = true;
		
		isStarted = true;
		
		SendMessage("OnBalanceUIStarted");
	}
	
	void BalanceUIEnded()
	{
		if (!balanceUIActive)
		{
			return;
		}
		
		textureBackground = null;
		textureArrow = null;
		
		isActive = false;
		
		this.enabled = false;
		
		balanceUIActive = false;
		
		SendMessage("OnBalanceUIEnded");
	}

	/// <summary>
	/// Sets the device angle at once, without easing, using the same sign and axis rules as
	/// OnBalanceAngle.
	/// </summary>
	void InitializeTruckFall(float startAngle)
	{
		if (isRotationDeviceNegative)
		{
			angle = -startAngle;
		}
		else
		{
			angle = startAngle;
		}

		switch (rotationDeviceAxis)
		{
		case (RotationDeviceAxis.X):
			rotationDevice.localEulerAngles = new Vector3(angle, 0, 0);
			break;
		case (RotationDeviceAxis.Y):
			rotationDevice.localEulerAngles = new Vector3(0, angle, 0);
			break;
		case (RotationDeviceAxis.Z):
			rotationDevice.localEulerAngles = new Vector3(0, 0, angle);
			break;
		}
	}
}
