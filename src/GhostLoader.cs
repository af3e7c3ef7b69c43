/*
 * Turns serialized text into a GhostCurves by handing the curve list from GhostSerializer.Load to
 * SetCurves, which expects seven curves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GhostLoader {
	
	public GhostLoader() {
		
	}
	
	public GhostCurves LoadAnimation(string data) {
		IList<AnimationCurve> curves = GhostSerializer.Load(data);
		
		GhostCurves gCurve = new GhostCurves();
		gCurve.SetCurves(curves);
		
		Debug.Log("GhostLoader: Loaded curves from string");
		return gCurve;
		
	}
}
