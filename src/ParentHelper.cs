/*
 * Reparents this transform while remembering its previous parent and world pose, so that
 * ResetParent can put it back exactly. LerpAndParent instead detaches it, moves it to a target
 * pose over lerpTime seconds, then attaches it.
 */
using UnityEngine;
using System.Collections;

public class ParentHelper : MonoBehaviour {

	private Transform oldParent;
	private Vector3 oldPosition = Vector3.zero;
	private Quaternion oldRotation = Quaternion.identity;
	
	public void SetNewParent(Transform newParent)
	{
		oldParent = transform.parent;
		oldPosition = transform.position;
		oldRotation = transform.rotation;
		transform.parent = newParent;
	}
	
	public void ResetParent()
	{
		// The pose is restored before reparenting so that the saved world values hold. Without an
		// earlier SetNewParent call, this moves the object to the origin with no parent.
		transform.position = oldPosition;
		transform.rotation = oldRotation;
		transform.parent = oldParent;
	}

	IEnumerator LerpAndParent(Transform targetParent, float lerpTime, 
		Vector3 targetPosition, Quaternion targetRotation) 
	{
		transform.parent = null;
		float lerpValue = 0.0f;
		Vector3 startPosition = transform.position;
		Quaternion startRotation = transform.rotation;
		
		while (lerpValue < 1.0f)
		{
			// With lerpTime 0.5 and 0.02 s frames, lerpValue grows by 0.04 each frame, so the move
			// takes about 25 frames.
			lerpValue += Time.deltaTime / lerpTime;
			transform.position = Vector3.Lerp(startPosition, targetPosition, lerpValue);
			transform.rotation = Quaternion.Lerp(startRotation, targetRotation, lerpValue);
			yield return null;
		}
		
		transform.position = targetPosition;
		transform.rotation = targetRotation;
		transform.parent = targetParent;
	}
}
