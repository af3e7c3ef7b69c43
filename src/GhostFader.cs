using UnityEngine;

/// <summary>
/// fadeAnimation is hidden in the inspector, so it has to be assigned from code before FadeIn or
/// FadeOut is called.
/// </summary>
public class GhostFader : MonoBehaviour {
	[HideInInspector]
	public Animation fadeAnimation;
	
	public AnimationClip fadeInClip;
	public AnimationClip fadeOutClip;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void FadeOut()
	{
		fadeAnimation.Play(fadeOutClip.name);
	}
	public void FadeIn()
	{
		fadeAnimation.Play(fadeInClip.name);
	}
}
