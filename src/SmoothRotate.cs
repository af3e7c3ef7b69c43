/*
 * Rocks the object about rotateAxis, easing toward a target that flips between -rotateMax and
 * rotateMax near each end.
 */
using UnityEngine;

public class SmoothRotate : MonoBehaviour
{
	public Vector3 rotateAxis = Vector3.back;
	
	private float rotate = 0.0f;
	public float rotationSpeed = 8.0f;
	public float rotateMax = 10.0f;
	/// <summary>
	/// The initial 15 lies past the default 10, so the first swing flips at 9.9.
	/// </summary>
	public float rotateDirection = 15.0f;

	// Update is called once per frame
	void Update()
	{
		rotate = Mathf.SmoothStep(rotate, rotateDirection, Time.deltaTime * rotationSpeed);
		if (rotate >= rotateMax - 0.1f)
		{
			rotateDirection = -rotateMax;
		}
		else if (rotate <= -rotateMax + 0.1f)
		{
			rotateDirection = rotateMax;
		}
		transform.eulerAngles = rotateAxis * rotate;
	}
}
