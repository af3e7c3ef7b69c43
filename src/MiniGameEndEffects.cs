/*
 * Plays the truck's end-of-minigame clip once and hands control back to the truck when the clip
 * stops. OnTruckWantsToPlay must store the truck before a fail message arrives, because both fail
 * handlers send it a message. PlayAnimation broadcasts OnOutroEffectsStart, chooses the 3- or
 * 4-wheel Animation by LevelModel's truck type and schedules the fork sound. Update then polls the
 * clip, and OnOutroAnimationDone lifts the speed reduction, crossfades to idle and notifies the
 * scene's Truck.
 */
using System;
using System.Collections;
using UnityEngine;

public class MiniGameEndEffects : MonoBehaviour
{
	public AnimationClip failAnimation;

	public AnimationClip totalFailAnimation;

	public AnimationClip successAnimation;

	/// <summary>
	/// Assigned by PlayAnimation to one of the two public nodes. Update reads it only after
	/// outroAnimationIsStarted is true, so it is never read before assignment.
	/// </summary>
	private Animation truckAnimationNode;

	public Animation truckAnimationNode3;

	public Animation truckAnimationNode4;

	public ParentHelper objectToDeparent;

	private bool outroAnimationIsStarted;

	private string currentPlayName;

	private bool _hasBeenPlayed;

	private Truck truck;

	private AudioSource audio_source;

	private AudioClip sound;

	private void Start()
	{
		this.audio_source = (AudioSource)base.gameObject.AddComponent("AudioSource");
		this.sound = Resources.Load("Sound/ForkDownwards") as AudioClip;
	}

	private void OnGameSuccess()
	{
		if (this.objectToDeparent != null)
		{
			this.objectToDeparent.ResetParent();
		}
		this.PlayAnimation(this.successAnimation);
	}

	private void OnGameFail()
	{
		if (this.objectToDeparent != null)
		{
			this.objectToDeparent.ResetParent();
		}
		this.truck.SendMessage("OnGameFail");
		this.PlayAnimation(this.failAnimation);
	}

	private void OnGameMajorFail()
	{
		if (this.objectToDeparent != null)
		{
			this.objectToDeparent.ResetParent();
		}
		this.truck.SendMessage("OnGameFail");
		this.PlayAnimation(this.totalFailAnimation);
	}

	private void OnTruckWantsToPlay(Truck truckWantsToPlay)
	{
		this.truck = truckWantsToPlay;
	}

	private void PlayAnimation(AnimationClip clip)
	{
		if (this._hasBeenPlayed)
		{
			return;
		}
		this._hasBeenPlayed = true;
		base.BroadcastMessage("OnOutroEffectsStart");
		this.outroAnimationIsStarted = true;
		this.currentPlayName = clip.name;
		if (LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3)
		{
			this.truckAnimationNode = this.truckAnimationNode3;
		}
		else
		{
			this.truckAnimationNode = this.truckAnimationNode4;
		}
		this.truckAnimationNode.Play(clip.name);
		base.StartCoroutine(this.PlaySound());
	}

	private IEnumerator PlaySound()
	{
		// The fork sound plays 0.7 s after the clip starts, at the SoundLevels.ForkDown volume.
		yield return new WaitForSeconds(0.7f);
		this.audio_source.PlayOneShot(this.sound, SoundLevels.ForkDown);
	}

	private void OnOutroAnimationDone()
	{
		Truck truck = UnityEngine.Object.FindObjectOfType(typeof(Truck)) as Truck;
		truck.DisableTruckForceSpeedReduction();
		this.outroAnimationIsStarted = false;
		this.truckAnimationNode.CrossFade("idle");
		truck.SendMessage("OnOutroAnimationDone");
	}

	private void Update()
	{
		if (this.outroAnimationIsStarted && !this.truckAnimationNode.IsPlaying(this.currentPlayName))
		{
			this.OnOutroAnimationDone();
		}
	}
}
