/*
 * Takes the game camera away from CameraFollow and eases it toward a named scene object while a
 * mini-game runs. AnimateInCamera must come first: it finds that object, disables CameraFollow and
 * enables any PositionConstraint on the object; AnimateOutCamera reverses both.
 */
using UnityEngine;

public class MiniGameCameraFollower : MonoBehaviour
{
	public Camera gameCamera;
	
	private Transform minigameCamera;
	public string minigameCameraName;
	
	private bool isActive = false;
	
	public float positionDamping = 1.0f;
	public float rotationDamping = 1.0f;

	void AnimateInCamera()
	{
		minigameCamera = GameObject.Find(minigameCameraName).transform;
		
		gameCamera.GetComponent<CameraFollow>().enabled = false;
		
		isActive = true;
		
		if(minigameCamera.GetComponent<PositionConstraint>()!=null)
			minigameCamera.GetComponent<PositionConstraint>().enabled = true;
	}
	
	void AnimateOutCamera()
	{
		gameCamera.GetComponent<CameraFollow>().enabled = true;
		
		isActive = false;
		
		// The constraint enabled on animate-in stops with the mini-game.
		if(minigameCamera.GetComponent<PositionConstraint>()!=null)
			minigameCamera.GetComponent<PositionConstraint>().enabled = false;
	}

	void Update()
	{
		if (!isActive)
		{
			return;
		}

		Quaternion rotation = minigameCamera.rotation;
		Quaternion camRotation = gameCamera.transform.rotation;

		Vector3 position = minigameCamera.position;
		Vector3 camPosition = gameCamera.transform.position;

		// Each frame covers damping times deltaTime of the gap, so at 60 fps and damping 1 about
		// 1/60 of the distance is closed, and the camera approaches without quite arriving.
		Quaternion finalRotation = Quaternion.Lerp(camRotation, rotation, rotationDamping * Time.deltaTime);
		Vector3 finalPosition = Vector3.Lerp(camPosition, position, positionDamping * Time.deltaTime);

		gameCamera.transform.rotation = finalRotation;
		gameCamera.transform.position = finalPosition;
	}
}
