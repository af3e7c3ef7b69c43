using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float damping = 0;
	public Vector2 lookOffset = Vector2.zero;
	
	Vector3 lookPosition;
	
	private ICameraAffector _currentAffector;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only one affector runs at a time. When it reports Done it is dropped, so it is not
		// updated again after it finishes.
		if (_currentAffector != null) {
			_currentAffector.Update();
			if (_currentAffector.Done) {
				_currentAffector = null;
			}
		}
	}
	
	/// <summary>
	/// Setting a new affector replaces any running one at once. Start is called here and not when
	/// Update first runs.
	/// </summary>
	public void SetAffector(ICameraAffector affector) {
		_currentAffector = affector;
		affector.Start(camera);
	}

	void LateUpdate () {
		
		if (!target)
			return;
		// The damping ramps up by 0.05 per frame, capped at 1. This makes the camera ease in over
		// about 20 frames after it is enabled, and OnDisable resets the ramp.
		damping += 0.05f;
		if (damping>= 1.0f)
			damping = 1.0f;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle,damping* rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, damping * heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The camera is placed on the x-z plane at the damped yaw. Its height is overwritten next,
		// so the target's y is not used here.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		lookPosition = new Vector3(target.position.x + lookOffset.x, target.position.y + lookOffset.y, target.position.z);
		transform.LookAt(lookPosition);
	}
	
	void OnEnable()
	{
		
	}
	
	/// <summary>
	/// Resetting the damping to 0 makes the ease-in ramp replay the next time the camera is
	/// enabled.
	/// </summary>
	void OnDisable()
	{
		damping = 0;
	}
	
	void OnDrawGizmos()
	{
		
		Gizmos.DrawLine(transform.position, lookPosition);
	}
}
