using UnityEngine;

/// <summary>
/// Marks a waypoint ("wp" child of a WaypointHandler) and shows in the editor how near the truck
/// must come for it to count.
/// </summary>
public class GizmoWaypoint : MonoBehaviour
{
	public float registerDistance;
	
	void OnDrawGizmos()
	{
		// A cross as wide as the reach, on the ground plane.
		Vector3 p = transform.position;
		Gizmos.DrawLine(p - Vector3.right * registerDistance, p + Vector3.right * registerDistance);
		Gizmos.DrawLine(p - Vector3.forward * registerDistance, p + Vector3.forward * registerDistance);
	}
}
