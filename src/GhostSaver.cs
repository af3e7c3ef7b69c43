/*
 * Packs the seven curves of a GhostCurves into a list in the same order GhostRecorder writes its
 * lists (position x, y, z, then rotation x, y, z, w) and returns GhostSerializer's JSON string for
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostSaver {
    public GhostSaver() {
    }


    public static string SaveAnimation(GhostCurves curveData) {
        List<AnimationCurve> list = new List<AnimationCurve>();
        list.Add(curveData.xCurve);
        list.Add(curveData.yCurve);
        list.Add(curveData.zCurve);
        list.Add(curveData.xRotationCurve);
        list.Add(curveData.yRotationCurve);
        list.Add(curveData.zRotationCurve);
        list.Add(curveData.wRotationCurve);

        string encodedText = GhostSerializer.Save(list);

        Debug.Log(Time.realtimeSinceStartup + " - GhostSaver: Saved to string: " + encodedText.Length);

        return encodedText;
    }
}
