/*
 * Converts animation curves to and from a JSON array holding one flat list per curve, with key
 * times and key values alternating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostSerializer {
    public GhostSerializer() {
    }


    public static string Save(ICollection<AnimationCurve> curves) {
        ArrayList totalData = new ArrayList();

        foreach (AnimationCurve curve in curves) {
            ArrayList myCurveData = new ArrayList();

            for (int i = 0; i < curve.length; i++) {
                // Only time and value are kept and tangents are dropped, so a curve with keys (0,
                // 1) and (0.5, 2) becomes [0, 1, 0.5, 2].
                myCurveData.Add(curve.keys[i].time);
                myCurveData.Add(curve.keys[i].value);
            }

            totalData.Add(myCurveData);
        }

        return MiniJSON.jsonEncode(totalData);
    }


    public static IList<AnimationCurve> Load(string serialized) {
        ArrayList totalData = MiniJSON.jsonDecode(serialized) as ArrayList;

        List<AnimationCurve> outCurves = new List<AnimationCurve>();

        foreach (object curve in totalData) {
            AnimationCurve newCurve = new AnimationCurve();

            ArrayList myCurveData = curve as ArrayList;

            for (int i = 0; i < myCurveData.Count; i += 2) {
                object o1 = myCurveData[i];
                object o2 = myCurveData[i + 1];

                // Convert.ToSingle accepts whatever numeric type the decoder produced for each
                // entry.
                float t = System.Convert.ToSingle(o1);
                float value = System.Convert.ToSingle(o2);

                // AddKey sets the tangents itself, so a loaded curve can bend differently between
                // keys from the curve that was saved.
                newCurve.AddKey(t, value);
            }

            outCurves.Add(newCurve);
        }

        return outCurves;
    }
}
