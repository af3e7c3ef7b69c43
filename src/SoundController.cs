/*
 * Awake adds two audio sources to the truck. ControlSound sets a target engine volume and a fade
 * rate, and Update steps the engine volume toward that target each frame, stopping the source once
 * it reaches zero.
 */
using UnityEngine;

/// <summary>
/// The truck's sounds: crash one-shots, and the looping engine sound that sound zones fade in and
/// out.
/// </summary>
public class SoundController : MonoBehaviour
{
	private AudioSource crashSource;
	private AudioSource engineSource;
	private AudioClip crashSound;
	
	private float engineTarget;
	private float fadeSpeed;
	
	void Awake()
	{
		crashSource = gameObject.AddComponent("AudioSource") as AudioSource;
		crashSound = Resources.Load("Sound/Crash") as AudioClip;
		
		// The engine starts silent; a SoundToggler zone fades it in.
		engineSource = gameObject.AddComponent("AudioSource") as AudioSource;
		engineSource.clip = Resources.Load("Sound/Engine") as AudioClip;
		engineSource.loop = true;
		engineSource.volume = 0;
	}
	
	public void Crash(float volume)
	{
		crashSource.PlayOneShot(crashSound, volume);
	}
	
	public void ControlSound(bool on, float fadeTime)
	{
		engineTarget = on ? SoundLevels.Truck : 0;
		if (on && !engineSource.isPlaying)
		{
			engineSource.Play();
		}
		if (fadeTime > 0)
		{
			// The rate covers the full truck level, so a fadeTime of 2 moves the volume by half
			// that level per second, whatever the starting volume.
			fadeSpeed = SoundLevels.Truck / fadeTime;
		}
		else
		{
			SetEngineVolume(engineTarget);
		}
	}
	
	void SetEngineVolume(float volume)
	{
		engineSource.volume = volume;
		if (volume == 0)
		{
			// Stopping at zero makes isPlaying false, so the next ControlSound(true) plays the
			// clip again.
			engineSource.Stop();
		}
	}
	
	void Update()
	{
		if (engineSource.volume == engineTarget)
		{
			return;
		}
		
		float step = fadeSpeed * Time.deltaTime;
		// The last step snaps to the target, so the volume never overshoots it and the equality
		// check above ends the fade.
		if (Mathf.Abs(engineTarget - engineSource.volume) <= step)
		{
			SetEngineVolume(engineTarget);
		}
		else
		{
			engineSource.volume += Mathf.Sign(engineTarget - engineSource.volume) * step;
		}
	}
}
