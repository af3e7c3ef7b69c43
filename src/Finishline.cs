/*
 * At wake it hides the victory popup sprite and prepares an audio source and lap sound.
 * OnFinishGame, which WaypointHandler sends by message, plays that sound, dismisses any UI panel
 * manager, shows the popup and reports the game complete.
 */
using UnityEngine;

public class Finishline : MonoBehaviour {
	
	public Truck truck;
	private GameObject finishSprite;
	
	void Awake(){
		Sprite[] sprites = GameObject.FindObjectsOfType(typeof(Sprite)) as Sprite[];
		
		foreach (Sprite sp in sprites)
		{
			if (sp.gameObject.name == "POPUP_VictorySprite") 
			{
				finishSprite = sp.gameObject;
				break;
			}
		}
		finishSprite.active = false;	
		
		audio_source = gameObject.AddComponent("AudioSource") as AudioSource;
		
		sound = Resources.Load("Sound/Lap_One") as AudioClip;
	}
	
	private AudioSource audio_source;
	private AudioClip sound;
	
	void OnFinishGame()
	{
		audio_source.PlayOneShot(sound, SoundLevels.Complete);
		
		UIPanelManager _manager = GameObject.FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		if(_manager != null)
			_manager.Dismiss();
		
		finishSprite.active = true;
		
		HelloThere.Instance.GameComplete();
	}
}
