/*
 * Plays a truck intro animation when OnStartIntroEffect is received, choosing the 3-wheel or the
 * 4-wheel truck's Animation, and plays the loaded sound 0.25 s later. Once the clip stops, it
 * reparents objectToParent under the resolved target transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameStartEffects : MonoBehaviour {
	
	public AnimationClip introAnimation;
	private Animation truckAnimationNode;
	public Animation truckAnimationNode3;
	public Animation truckAnimationNode4;
	
	public ParentHelper objectToParent;
	
	private Transform targetParent;
	public Transform targetParentRoot;
	public string targetParentPath;
	
	private AudioSource audio_source;
	private AudioClip sound;
	
	private bool introAnimationIsStarted;
	
	// Use this for initialization
	void Start () {
	
		audio_source = gameObject.AddComponent("AudioSource") as AudioSource;
		sound = Resources.Load("Sound/ForkUpwards") as AudioClip;
		
		// A root named "Player" is swapped for the truck's truckGO before the path lookup, so
		// targetParentPath is resolved under that transform.
		if (targetParentRoot.name == "Player")
		{
			targetParentRoot = targetParentRoot.GetComponent<Truck>().truckGO;
		}
			
		if (!string.IsNullOrEmpty(targetParentPath))
		{
			targetParent = targetParentRoot.Find(targetParentPath);
		}
		else
		{
			targetParent = targetParentRoot;
		}
	}
	
	private void OnStartIntroEffect()
	{
		PlayAnimation(introAnimation);
		introAnimationIsStarted = true;
	}
	
	private void Update()
	{
		
		// truckAnimationNode is only assigned in PlayAnimation, so the flag check must come first
		// to keep it from being read before then.
		if (introAnimationIsStarted && !truckAnimationNode.IsPlaying(introAnimation.name))
		{
			Debug.Log("ANIMATION DONE!");
			OnIntroAnimationDone();
		}
			
	}
	
	private void PlayAnimation(AnimationClip clip)
	{	
		
		truckAnimationNode = (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3) ? 
			truckAnimationNode3 : truckAnimationNode4;
		truckAnimationNode.Play(clip.name);
		StartCoroutine (PlaySound());
	}
	
	IEnumerator PlaySound ()
	{
		yield return new WaitForSeconds(0.25f);
		audio_source.PlayOneShot(sound, SoundLevels.ForkUp);
	}
	
	private void OnIntroAnimationDone()
	{
		if (objectToParent != null)
		{
			objectToParent.SetNewParent(targetParent);
		}
		
		// Clearing the flag makes the reparenting happen once for each intro.
		introAnimationIsStarted = false;
	}
}
