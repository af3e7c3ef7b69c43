using UnityEngine;

/// <summary>
/// Starts loading the game scene once about 0.1 s has passed.
/// </summary>
public class GUILoading : MonoBehaviour {
    private float timer;
    private bool levelLoaded;

	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.smoothDeltaTime;
		
		// Waiting lets this screen render before the load begins.
		if (timer > 0.1f && !levelLoaded)
		{
			levelLoaded = true;
            HelloThere.Instance.loadLevel("Game");
		}
	}
}
