/*
 * A trigger pad that, when the player enters roughly lined up with it, plays a boost sound, gives
 * the player's rigidbody a forward impulse of SpeedImpulse in its own frame, and starts a camera
 * field-of-view effect.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
class SpeedBoost : MonoBehaviour
{
	public float SpeedImpulse = 500000.0f;
	
	private bool _active;
	private AudioSource audio_source;
	private AudioClip sound;
	
	void Start()
	{
		// This particular collider is to be used as a trigger.
		collider.isTrigger = true;
		
		_active = true;
		
		// Initializing audio
		audio_source = gameObject.AddComponent("AudioSource") as AudioSource;
		sound = Resources.Load("Sound/Speedup") as AudioClip;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(_active && other != null && other.gameObject.tag == "Player" && other.rigidbody != null)
		{
			
			float diffAngle = Mathf.Abs(Quaternion.Angle(other.transform.rotation, transform.rotation));
			// Entries turned more than 30 degrees away from the pad's rotation get no boost.
			if (diffAngle > 30)
				return;
			
			audio_source.PlayOneShot(sound, SoundLevels.Boost);
			other.rigidbody.AddRelativeForce(Vector3.forward * SpeedImpulse, ForceMode.Impulse);
			CameraFollow cameraFollow = FindObjectOfType(typeof(CameraFollow)) as CameraFollow;
			cameraFollow.SetAffector(new LinearFovInterpolation(90.0f, 2.0f));
		}
	}
}
