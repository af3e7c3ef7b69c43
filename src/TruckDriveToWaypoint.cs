/*
 * Moves the target body along waypoints with iTween and messages a notifier on arrival.
 * SetTargetWaypoints stores the notifier, levels the waypoints, and starts the tween, which calls
 * back into ReachedTarget.
 */
using UnityEngine;
 
public class TruckDriveToWaypoint : MonoBehaviour {
    public GameObject targetBody;
    GameObject reachedTargetNotifier;
    void Start () {
    }
    void Update () {
    }
    // robot cannot start from above where it should be
    Transform [] ForceWaypointsToGround (Transform [] points) {
        for (int i = 0; i < points.Length; i++) {
            Transform wp = points[i];
            // Keeps each waypoint's x and z but takes the body's current y, moving the passed
            // Transforms in place.
            Vector3 newPos = new Vector3(wp.position.x, targetBody.transform.position.y, wp.position.z);
            wp.position = newPos;
       }
       return points;
    }
    public void SetTargetWaypoints(Transform [] waypointsToFollow, GameObject notifier, object easeType) {
        reachedTargetNotifier = notifier;
        Transform [] followWayPoints = ForceWaypointsToGround(waypointsToFollow);
        // Duration is one second per waypoint, so four points take four seconds.
        iTween.MoveTo(targetBody, iTween.Hash("path",followWayPoints,
            "time",followWayPoints.Length * 1.0,
            "easetype", easeType,
            "oncompletetarget",gameObject,
            "oncomplete","ReachedTarget",
            "orienttopath",true,
            "looktime",0.4,
            "axis","y"));
    }
    public void ReachedTarget() {
        // Broadcasts to the notifier stored by the latest SetTargetWaypoints call.
        reachedTargetNotifier.BroadcastMessage("OnReachedFinalWaypoint");
    }
}
