/*
 * Switches the scene's SoundController on when a collider enters this trigger and off when one
 * leaves, fading over fadeTime.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour {
	
	private SoundController soundScript;
	public float fadeTime = 1;

	void Start () {
		soundScript = FindObjectOfType(typeof(SoundController)) as SoundController;
	}
	
	void OnTriggerEnter() {
		soundScript.ControlSound(true, fadeTime);
	}

	void OnTriggerExit() {
		soundScript.ControlSound(false, fadeTime);
	}
}
