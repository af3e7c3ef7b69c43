/*
 * Plays one ghost AnimationClip at a time on the assigned Animation. Update watches for the clip
 * to end and clears isPlaying, while StopPlayback also removes the clip so that a new one can be
 * started.
 */
using UnityEngine;

public class GhostPlayback : MonoBehaviour {
	
	public Animation animationPlayback;
	
	private AnimationClip clip;
	
	private bool isPlaying;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// clip stays set after playback ends on its own, and only StopPlayback clears it.
		if (isPlaying && !animationPlayback.IsPlaying(clip.name)) {
			OnPlaybackDone();
		}
	}
	
	private void OnPlaybackDone() {
		
		Debug.Log("GhostPlayback: Playback done!");
		
		isPlaying = false;
	}
	
	public void StartPlayback(AnimationClip clipToPlay)
	{
		DebugUtils.Assert(clip == null, "We can not stop playback since we are not playing");
		
		Debug.Log ("GhostPlayback: Starting playback");
		clip = clipToPlay;
		animationPlayback.AddClip(clip, clip.name);
		animationPlayback.Play(clip.name);
		isPlaying = true;

	}
	
	public void StopPlayback()
	{
		DebugUtils.Assert(clip != null, "We can not stop playback since we are not playing");
		
		Debug.Log ("GhostPlayback: Stopped playback");
		animationPlayback.Stop();
		animationPlayback.RemoveClip(clip);
		clip = null;
		
		isPlaying = false;
	}
	
}
