/*
 * Shows on a yellow GUIText the rigidbody's current and peak speed, turn speed and acceleration,
 * recomputed each LateUpdate except while a minigame is being played.
 */
using UnityEngine;

public class RigidbodyStats : MonoBehaviour
{
	
	public GUIText text;
	
	private float maxSpeed;
	private float maxTurnSpeed;
	private float maxAcceleration;
	
	private float currentSpeed;
	private float currentTurnSpeed;
	private float currentAcceleration;
	
	private float lastSpeed;
	
	
	
	// Use this for initialization
	void Awake()
	{
		// Detaches the text and places it at the left edge, at mid-height in viewport coordinates,
		// so it stays fixed on screen instead of following the object.
		text.transform.parent = null;
		text.transform.position = new Vector3(0,0.5f,0);
		text.transform.rotation = Quaternion.identity;
		text.material.color = Color.yellow;
	}
	
	void LateUpdate()
	{
		// While a minigame runs nothing is updated, so the displayed values and peaks stay frozen.
		if(LevelModel.Instance.playingMiniGame)
			return;
		
		currentSpeed = rigidbody.velocity.magnitude;
		
		// Speed change over deltaTime, times 10. For example, 10 to 10.5 over a 0.02 s frame gives
		// 0.5 / 0.02 × 10 = 250.
		currentAcceleration = (currentSpeed - lastSpeed) / Time.deltaTime * 10.0f;
		
		// Only the rotation rate around the world Y axis is shown, in radians per second, and only
		// positive values can raise the peak.
		currentTurnSpeed = rigidbody.angularVelocity.y;
		
		// Stored after the acceleration is computed so the next frame measures its change against
		// this frame's speed.
		lastSpeed = currentSpeed;
		
		
		text.text =	"Current speed: " + currentSpeed.ToString("0.00") + "\n" +
					"Max speed: " + maxSpeed.ToString("0.00") + "\n" +
					"Current turn speed: " + currentTurnSpeed.ToString("0.00") + "\n" +
					"Max turn speed: " + maxTurnSpeed.ToString("0.00") + "\n" +
					"Current acceleration: " + currentAcceleration.ToString("0.00") + "\n" +
					"Max acceleration: " + maxAcceleration.ToString("0.00");
		
		
		
		
		// Peaks are updated after the text is built, so a new maximum appears in the text one
		// frame later.
		if(currentSpeed > maxSpeed)
			maxSpeed = currentSpeed;
		
		if(currentTurnSpeed > maxTurnSpeed)
			maxTurnSpeed = currentTurnSpeed;
		
		if(currentAcceleration > maxAcceleration)
			maxAcceleration = currentAcceleration;
	}
}
