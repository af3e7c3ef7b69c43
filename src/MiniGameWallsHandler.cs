/*
 * Shows or hides groups of walls in response to minigame messages. A shown wall has its renderer
 * on and a solid collider, while a hidden one is invisible and its collider becomes a trigger.
 * Success and failure also switch the waypoints through ActivateWaypoints or DeactivateWaypoints.
 */
using UnityEngine;

public class MiniGameWallsHandler : MonoBehaviour {
	
	public Transform[] InitShow;
	
	public Transform[] InitHidden;
	
	public Transform[] SuccessWalls;
	
	public Transform[] FailWalls;

	void Awake() {
		
		setupAreas(InitHidden, false);
	}

	private void EnableGame()
	{
		setupAreas(InitShow, true);
		setupAreas(InitHidden, false);
	}
	
	private void OnGameSuccess()
	{
		SendMessage("ActivateWaypoints");
		
		setupAreas(SuccessWalls, true);
		setupAreas(FailWalls, false);
	}
	
	private void OnGameFail()
	{
		SendMessage("DeactivateWaypoints");
		
		setupAreas(SuccessWalls, false);
		setupAreas(FailWalls, true);
	}
	
	private void OnGameMajorFail() {
		OnGameFail();
	}

	private void setupAreas(Transform[] list, bool isEnabled)
	{
		for(int i 	= 0; i < list.Length; ++i)
		{
			Transform element 	= list[i];
			LoopFix (element, isEnabled);
		}
	}
	
	private void LoopFix(Transform obj, bool isEnabled)
	{	
		MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
		if (mesh) {
			mesh.enabled = isEnabled;
		}
		
		Collider collider = obj.GetComponent<Collider>();
		if (collider) {
			collider.isTrigger = !isEnabled;
		}
		
		// The recursion applies the same setting to the whole hierarchy under each listed
		// transform.
		foreach (Transform child in obj)
		{
			LoopFix (child, isEnabled);
		}
	}
	
}
