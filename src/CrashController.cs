using UnityEngine;

public class CrashController : MonoBehaviour
{
	SoundController sound;
	GameObject car;
	
	// Use this for initialization
	void Start () {
		car = GameObject.FindGameObjectWithTag("Player");
		sound = car.GetComponent<SoundController>();
	}
	
	void OnCollisionEnter(Collision collInfo)
	{
		if(enabled)
		{
			// Layer 24 is left out as ledge contact.
			if(collInfo.contacts.Length > 0 && collInfo.gameObject.layer != 24) //ignore ledge
			{
				//ignore if you hit the ground up-right
				bool play = true;
				for(var i = 0; i < collInfo.contacts.Length; i++)
				{
					var cp = collInfo.contacts[i];
					// A contact normal pointing mostly upwards (y at least 0.5, roughly within 60
					// degrees of vertical) counts as landing, and then no crash sound plays.
					if(cp.normal.y >= 0.5f && cp.normal.y <= 1.0f)
					{
						play = false;
					}
				}
				
				if(play)
				{
					// Volume grows with impact speed: 0.08 per m/s reaches full at 12.5 m/s.
					var imp = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.08f);
			
					//if hit slong then adjust volume
					imp *= Mathf.Clamp01(0.3f+Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
					// Maps the result onto 0.5..1, so even a light crash plays at half volume.
					imp = imp * 0.5f + 0.5f;
					
					sound.Crash(imp);
				}
			}
		}
	}
}
