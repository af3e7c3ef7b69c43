/*
 * Shows the countdown on its object's SpriteText: SetState writes 3, 2, 1 or GO and plays the
 * countdown sound once at its set level, while any other state clears the text and plays nothing.
 * Dispose destroys the object.
 */
using UnityEngine;

/// <summary>
/// The countdown display: Countdown sends it THREE, TWO, ONE, GO (4..1) and 0 for nothing.
/// </summary>
public class CountdownHUD2 : MonoBehaviour
{
	private SpriteText text;
	private AudioSource audio_source;
	private AudioClip sound;
	
	void Awake()
	{
		text = GetComponent<SpriteText>();
		audio_source = gameObject.AddComponent("AudioSource") as AudioSource;
		sound = Resources.Load("Sound/Countdown") as AudioClip;
	}
	
	public void SetState(int state)
	{
		switch (state)
		{
			case Countdown.THREE:
				text.Text = "3";
				break;
			case Countdown.TWO:
				text.Text = "2";
				break;
			case Countdown.ONE:
				text.Text = "1";
				break;
			case Countdown.GO:
				text.Text = "GO";
				break;
			default:
				text.Text = string.Empty;
				return;
		}
		audio_source.PlayOneShot(sound, SoundLevels.Coundown);
	}
	
	public void Dispose()
	{
		Destroy(gameObject);
	}
}
