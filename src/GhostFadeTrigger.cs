using UnityEngine;

/// <summary>
/// Fades any ghost out while it is inside this trigger and back in once it leaves.
/// </summary>
public class GhostFadeTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
		GhostFader ghostFader = collider.GetComponent<GhostFader>();
		
		if (ghostFader == null)
			return;
		
		ghostFader.FadeOut();
		
	}
	void OnTriggerExit(Collider collider)
	{
		GhostFader ghostFader = collider.GetComponent<GhostFader>();
		
		if (ghostFader == null)
			return;
		
		ghostFader.FadeIn();
	}
}
