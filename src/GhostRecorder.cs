/*
 * Samples a transform's local position and rotation into seven parallel lists while recording is
 * on, and exposes them as a JSON string. StartRecording resets the clock and the lists. Each
 * frame, LateUpdate checks whether at least 0.1 s of real time has passed since the last sample
 * and, if so, calls SaveKeyframe. StopRecording only halts sampling, so the data stays readable
 * through SerializedData until the next StartRecording replaces it. Each list holds alternating
 * time and value entries, the flat pairs that GhostSerializer.Load reads back into curves.
 */
using UnityEngine;
using System.Collections;

public class GhostRecorder : MonoBehaviour {
    /// <summary>
    /// Read on every keyframe, so it has to be assigned before recording starts.
    /// </summary>
    public Transform transformToRecord = null;

    float startedAtTime = 0;
    float savedKeyframeAtTime = 0;
    bool isRecording = false;
    ArrayList ghostData = null;


    public void StartRecording () {
		DebugUtils.Assert(!isRecording, "We are recording right now, so it must be stopped before a new one can be started");
        Debug.Log("GhostRecorder: Started recording");
        startedAtTime = Time.realtimeSinceStartup;
        // With this at 0, the first sample is taken once 0.1 s has passed, not at the very start.
        savedKeyframeAtTime = 0;
        isRecording = true;

        ghostData = new ArrayList();
        ghostData.Add(new ArrayList()); // x
        ghostData.Add(new ArrayList()); // y
        ghostData.Add(new ArrayList()); // z

        ghostData.Add(new ArrayList()); // x rotation
        ghostData.Add(new ArrayList()); // y rotation
        ghostData.Add(new ArrayList()); // z rotation
        ghostData.Add(new ArrayList()); // w rotation
    }


    public void StopRecording() {
		DebugUtils.Assert(isRecording, "We are not recording right now, so we can not stop it");
        Debug.Log("GhostRecorder: Stopped recording");
        isRecording = false;
    }


    float TimeSinceRecordingStarted() {
        return Time.realtimeSinceStartup - startedAtTime;
    }


    bool ShouldSaveKeyframe() {
        const float _TIMEBETWEEN_KEYFRAMES = 0.1f;

        float now = TimeSinceRecordingStarted();

        float diff = now - savedKeyframeAtTime;
        // Gaps are at least 0.1 s and rounded up to frame boundaries: with 33 ms frames, samples
        // land near 0.132, 0.264 and 0.396 s.
        return diff >= _TIMEBETWEEN_KEYFRAMES;
    }


    // LateUpdate is called once per frame
    void LateUpdate() {
        if (isRecording) {
            if (ShouldSaveKeyframe()) {
                SaveKeyframe();
            }
        }
    }


    void SaveKeyframe() {
        if (isRecording && ghostData!=null) {
            float now = TimeSinceRecordingStarted();

            Vector3 pos = transformToRecord.localPosition;
            Quaternion rot = transformToRecord.localRotation;


            ((ArrayList)ghostData[0]).Add(now);
            ((ArrayList)ghostData[0]).Add(pos.x);
            ((ArrayList)ghostData[1]).Add(now);
            ((ArrayList)ghostData[1]).Add(pos.y);
            ((ArrayList)ghostData[2]).Add(now);
            ((ArrayList)ghostData[2]).Add(pos.z);

            ((ArrayList)ghostData[3]).Add(now);
            ((ArrayList)ghostData[3]).Add(rot.x);
            ((ArrayList)ghostData[4]).Add(now);
            ((ArrayList)ghostData[4]).Add(rot.y);
            ((ArrayList)ghostData[5]).Add(now);
            ((ArrayList)ghostData[5]).Add(rot.z);
            ((ArrayList)ghostData[6]).Add(now);
            ((ArrayList)ghostData[6]).Add(rot.w);

            savedKeyframeAtTime = now;
        }
    }


    public string SerializedData {
        get {
            return MiniJSON.jsonEncode(ghostData);
        }
    }
}
