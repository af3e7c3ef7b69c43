/*
 * Each physics step limits this object's local pitch (x) and roll (z) to at most xClamp and zClamp
 * degrees either way, and leaves yaw unchanged.
 */
using UnityEngine;

public class ForceUp : MonoBehaviour {
	
	public float zClamp = 40f;
	public float xClamp = 20f;
	
	float ClampedAngle(float angle, float diff)
	{
		// Euler angles arrive in the range 0 to 360, so they are moved to -180 to 180 first: 350
		// becomes -10 and stays -10 with a limit of 40, while 300 becomes -60 and is clamped to
		// -40.
		if(angle > 180)
		{
			angle -= 360;
		}
		if(Mathf.Abs(angle) > diff)
		{
			return Mathf.Sign(angle) * diff;
		}
		return angle;
	}
	Vector3 ClampedAngles()
	{
		var curzangle = transform.localRotation.eulerAngles.z;
		var newzangle = ClampedAngle(curzangle, zClamp);
		
		var curxangle = transform.localRotation.eulerAngles.x;
		var newxangle = ClampedAngle(curxangle, xClamp);
		return new Vector3(newxangle, transform.localRotation.eulerAngles.y, newzangle);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		rigidbody.transform.localRotation = Quaternion.Euler(ClampedAngles());
		

	}
	
}
