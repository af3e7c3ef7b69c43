/*
 * Plays the cargo's end-of-minigame clip once, for the first outcome message, and times a win or
 * explosion effect alongside it. The outcome handlers set two flags and call PlayAnimation, which
 * picks the effect from those flags and isDropoff, then starts the clip. Update polls the clip and
 * calls OnOutroAnimationDone when it stops. At that point a pickup hands cargoPrefab and the
 * success flag to the scene's Truck and destroys the animated object, while a drop-off only hides
 * the cargo after a plain fail.
 */
using System;
using System.Collections;
using UnityEngine;

public class MiniGameCargoEndEffects : MonoBehaviour
{
	/// <summary>
	/// Set by the first PlayAnimation call. A later outcome message still rewrites _gameSuccess and
	/// _gameMajorFail, which OnOutroAnimationDone reads, but it starts no new clip or effect.
	/// </summary>
	private bool _alreadyPlayed;

	public AnimationClip failAnimation;

	public AnimationClip totalFailAnimation;

	public AnimationClip successAnimation;

	public Animation animationNode;

	private bool outroAnimationIsStarted;

	private string currentPlayName;

	public GameObject explosionPrefab;

	public GameObject winPrefab;

	public GameObject cargoPrefab;

	public Transform truck;

	public bool isDropoff;

	private bool _gameSuccess;

	private bool _gameMajorFail;

	public Transform explisionPosition;

	private void OnGameSuccess()
	{
		_gameSuccess = true;
		_gameMajorFail = false;
		this.PlayAnimation(this.successAnimation);
	}

	private void OnGameFail()
	{
		_gameSuccess = false;
		_gameMajorFail = false;
		this.PlayAnimation(this.failAnimation);
	}

	private void OnGameMajorFail()
	{
		_gameSuccess = false;
		_gameMajorFail = true;
		this.PlayAnimation(this.totalFailAnimation);
	}

	private void PlayAnimation(AnimationClip clip)
	{
		if (this._alreadyPlayed)
		{
			return;
		}
		Transform animationTransform = this.GetAnimationTransform();
		// Delays per case are: drop-off success 1 s to the win effect, drop-off major fail 1.6 s
		// to the explosion, and drop-off plain fail 0 s. On pickup a major fail starts no effect,
		// and a plain fail explodes at once only when the cargo transform is found.
		if (this.isDropoff)
		{
			if (this._gameSuccess)
			{
				base.StartCoroutine(this.winCargo(1f));
			}
			else if (this._gameMajorFail)
			{
				base.StartCoroutine(this.destroyCargo(1.6f));
			}
			else
			{
				base.StartCoroutine(this.destroyCargo(0f));
			}
		}
		else if (this._gameSuccess)
		{
			base.StartCoroutine(this.winCargo(1f));
		}
		else if (!this._gameMajorFail)
		{
			if (animationTransform != null)
			{
				base.StartCoroutine(this.destroyCargo(0f));
			}
		}
		this._alreadyPlayed = true;
		this.outroAnimationIsStarted = true;
		this.currentPlayName = clip.name;
		this.animationNode.Play(clip.name);
	}

	private void OnOutroAnimationDone()
	{
		this.outroAnimationIsStarted = false;
		if (this.isDropoff)
		{
			if (!this._gameSuccess && !this._gameMajorFail)
			{
				Transform animationTransform = this.GetAnimationTransform();
				if (animationTransform != null)
				{
					animationTransform.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else
		{
			// The truck is found in the scene here rather than stored. outroAnimationIsStarted was
			// cleared above, so Update short-circuits and never reads the destroyed node again.
			Truck truck = UnityEngine.Object.FindObjectOfType(typeof(Truck)) as Truck;
			truck.attachCargo(this.cargoPrefab, this._gameSuccess);
			UnityEngine.Object.Destroy(this.animationNode.gameObject);
		}
	}

	private void Update()
	{
		if (this.outroAnimationIsStarted && !this.animationNode.IsPlaying(this.currentPlayName))
		{
			this.OnOutroAnimationDone();
		}
	}

	/// <summary>
	/// Finds the cargo by matching "Teddy" or "Cake" in the node name. It returns the whole node
	/// for a drop-off and a child path for a pickup, and null when the node is missing or neither
	/// name matches.
	/// </summary>
	private Transform GetAnimationTransform()
	{
		if (this.animationNode && this.animationNode.name.Contains("Teddy"))
		{
			return (!this.isDropoff) ? this.animationNode.transform.Find("pall_group/crate_group/FunnyCargo:Cargo_CuteTeddy") : this.animationNode.transform;
		}
		if (this.animationNode && this.animationNode.name.Contains("Cake"))
		{
			return (!this.isDropoff) ? this.animationNode.transform.Find("pall_group/crate_group/FunnyCargo:Cargo_Box/cake_group") : this.animationNode.transform;
		}
		return null;
	}

	private IEnumerator destroyCargo(float delay)
	{
		yield return new WaitForSeconds(delay);
		Transform extraCargo = this.GetAnimationTransform();
		UnityEngine.Object.Instantiate(this.explosionPrefab, this.explisionPosition.position, this.explisionPosition.rotation);
		extraCargo.gameObject.SetActiveRecursively(false);
	}

	private IEnumerator winCargo(float delay)
	{
		yield return new WaitForSeconds(delay);
		UnityEngine.Object.Instantiate(this.winPrefab, this.truck.position, this.truck.rotation);
	}

	private void LeaveGame()
	{
		Transform animationTransform = this.GetAnimationTransform();
		if (animationTransform != null)
		{
			animationTransform.gameObject.SetActiveRecursively(false);
		}
	}
}
