using UnityEngine;

/// <summary>
/// The overlay is shown only while its splash animation plays.
/// </summary>
public class OilStainCamera : MonoBehaviour {
	
	public OilStainCamera() {
		
	}
	
	
	// Use this for initialization
	void Start () {
	
	}

	void Update ()
	{
		// Show the texture while animation is playing
		gameObject.renderer.enabled = animation.isPlaying;
	}
	
	public void SplashMe() {
		animation.Play();
	}
}
