using UnityEngine;
using System.Collections;

public class LerpParentHelper : MonoBehaviour
{
	private Transform oldParent;
	private Transform oldTarget;
	private Vector3 oldPosition = Vector3.zero;
	private Quaternion oldRotation = Quaternion.identity;
	
	public Transform objectParent;
	public float time = 0.5f;
	
	/// <summary>
	/// Saves the original parent and world pose so ResetParent can return the object there. A
	/// second call before a reset overwrites the saved values.
	/// </summary>
	public void LerpObjectToNewParent(Transform graphicsRepresentation)
	{
		oldParent = graphicsRepresentation.parent;
		oldPosition = graphicsRepresentation.position;
		oldRotation = graphicsRepresentation.rotation;
		oldTarget = graphicsRepresentation;
		
		StartCoroutine(LerpAndParent(graphicsRepresentation, objectParent, time));
	}
	
	public void ResetParent()
	{
		// Must follow a LerpObjectToNewParent call; with nothing saved, oldTarget is null and the
		// coroutine throws.
		StartCoroutine(LerpAndParent(oldTarget, oldParent, time, oldPosition, oldRotation));
	}
	
	IEnumerator LerpAndParent(Transform childTransform, Transform targetParent, float lerpTime)
	{
		// Set our Parent to null so it does not affect the transform
		childTransform.parent = null;
		float lerpValue = 0;
		Vector3 startPosition = childTransform.position;
		Quaternion startRotation = childTransform.rotation;
		// Lerp to the Value
		while (lerpValue < 1)
		{
			// The step is frame time over lerpTime, so a lerpTime of 0 reaches 1 at once through
			// infinity. With 0.5 seconds at 60 fps it takes about 30 frames.
			lerpValue += Time.deltaTime / lerpTime;
			// The target is read every frame, so a moving parent is followed during the
			// transition.
			childTransform.position = Vector3.Lerp(startPosition, targetParent.position, lerpValue);
			childTransform.rotation = Quaternion.Lerp(startRotation, targetParent.rotation, lerpValue);
			yield return null;
		}
		// Set the value to the real thing
		childTransform.position = targetParent.position;
		childTransform.rotation = targetParent.rotation;
		// Set our parent to the parent. This will ensure any changes to the target are reflected in our transform.
		childTransform.parent = targetParent;
	}
	
	/// <summary>
	/// Same as the overload above, but aims at a fixed saved world pose rather than the parent's
	/// current pose.
	/// </summary>
	IEnumerator LerpAndParent(Transform childTransform, Transform targetParent, float lerpTime, Vector3 targetPosition, Quaternion targetRotation)
	{
		// Set our Parent to null so it does not affect the transform
		childTransform.parent = null;
		float lerpValue = 0;
		Vector3 startPosition = childTransform.position;
		Quaternion startRotation = childTransform.rotation;
		// Lerp to the Value
		while (lerpValue < 1)
		{
			lerpValue += Time.deltaTime / lerpTime;
			childTransform.position = Vector3.Lerp(startPosition, targetPosition, lerpValue);
			childTransform.rotation = Quaternion.Lerp(startRotation, targetRotation, lerpValue);
			yield return null;
		}
		// Set the value to the real thing
		childTransform.position = targetPosition;
		childTransform.rotation = targetRotation;
		// Set our parent to the parent. This will ensure any changes to the target are reflected in our transform.
		childTransform.parent = targetParent;
	}
}
