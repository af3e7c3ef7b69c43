/*
 * Holds seven curves that record a transform over time: position x, y and z, then rotation
 * quaternion x, y, z and w. AddKey samples one frame into all seven at the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostCurves {
	
	public AnimationCurve xCurve = new AnimationCurve();
	public AnimationCurve yCurve = new AnimationCurve();
	public AnimationCurve zCurve = new AnimationCurve();
	
	public AnimationCurve xRotationCurve = new AnimationCurve();
	public AnimationCurve yRotationCurve = new AnimationCurve();
	public AnimationCurve zRotationCurve = new AnimationCurve();
	public AnimationCurve wRotationCurve = new AnimationCurve();
	
	/// <summary>
	/// The list must hold at least seven curves in exactly that order. The existing curves are
	/// replaced, not merged.
	/// </summary>
	public void SetCurves(IList<AnimationCurve> loadedCurves) {
		
		xCurve = loadedCurves[0];
		yCurve = loadedCurves[1];
		zCurve = loadedCurves[2];
		
		xRotationCurve = loadedCurves[3];
		yRotationCurve = loadedCurves[4];
		zRotationCurve = loadedCurves[5];
		wRotationCurve = loadedCurves[6];
	}
	
	public void AddKey(float time, Vector3 position, Quaternion rotation) {
		
		xCurve.AddKey(time, position.x);
		yCurve.AddKey(time, position.y);
		zCurve.AddKey(time, position.z);
	
		xRotationCurve.AddKey(time, rotation.x);
		yRotationCurve.AddKey(time, rotation.y);
		zRotationCurve.AddKey(time, rotation.z);
		wRotationCurve.AddKey(time, rotation.w);
	}
}
