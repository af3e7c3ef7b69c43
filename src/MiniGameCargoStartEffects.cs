/*
 * Plays the cargo intro clip once when the intro effect starts, after preparing a drop-off scene
 * from the truck's state. On a drop-off the scene's Truck is asked whether it carries the funny
 * cargo. If it does not, the cargo child is hidden and destroyed so the drop-off shows none, and
 * releaseCargo runs in either case. Update then waits for the clip to stop and clears the started
 * flag.
 */
using System;
using UnityEngine;

public class MiniGameCargoStartEffects : MonoBehaviour
{
	public AnimationClip introAnimation;

	public Animation animationNode;

	private bool introAnimationIsStarted;

	public bool isDropoff;

	private bool _alreadyPlayed;

	private void OnStartIntroEffect()
	{
		this.PlayAnimation(this.introAnimation);
		this.introAnimationIsStarted = true;
	}

	private void Update()
	{
		if (this.introAnimationIsStarted && !this.animationNode.IsPlaying(this.introAnimation.name))
		{
			this.OnIntroAnimationDone();
		}
	}

	private void PlayAnimation(AnimationClip clip)
	{
		if (this._alreadyPlayed)
		{
			return;
		}
		this._alreadyPlayed = true;
		if (this.isDropoff)
		{
			Truck truck = UnityEngine.Object.FindObjectOfType(typeof(Truck)) as Truck;
			if (!truck.hasFunnyCargo())
			{
				Transform animationTransform = this.GetAnimationTransform();
				animationTransform.gameObject.SetActiveRecursively(false);
				UnityEngine.Object.Destroy(animationTransform.gameObject);
			}
			truck.releaseCargo();
		}
		// The whole node is activated recursively before Play, so the clip runs on an active
		// hierarchy.
		this.animationNode.gameObject.SetActiveRecursively(true);
		this.animationNode.Play(clip.name);
	}

	private void OnIntroAnimationDone()
	{
		this.introAnimationIsStarted = false;
	}

	private Transform GetAnimationTransform()
	{
		if (this.animationNode.name.Contains("Teddy"))
		{
			return this.animationNode.transform.Find("pall_group/crate_group/FunnyCargo:Cargo_CuteTeddy");
		}
		if (this.animationNode.name.Contains("Cake"))
		{
			return this.animationNode.transform.Find("pall_group/crate_group/FunnyCargo:Cargo_Box/cake_group");
		}
		return null;
	}
}
