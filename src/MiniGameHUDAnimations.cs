/*
 * Switches HUD and truck objects on and off around a minigame, playing each object's start or end
 * clip between the switches. Start resolves every MinigameGameObject entry to a GameObject: a root
 * named "Player" is swapped for its Truck's truckGO, and gameObjectPath is followed when set. Each
 * object gets its resting state, which is active exactly when deactivateOnMinigame is true. The
 * intro and start messages run the coroutine on the init and start lists, and OnFinished runs it
 * on both lists at once with onMinigameEnd true.
 */
using System.Collections;
using UnityEngine;

public class MiniGameHUDAnimations : MonoBehaviour
{
	/// <summary>
	/// Parallel to minigameGameObjectsOnInit: entry i is the object resolved from entry i, and the
	/// coroutine indexes both arrays together.
	/// </summary>
	private GameObject[] gameObjectsToActivateOnInit;

	public MinigameGameObject[] minigameGameObjectsOnInit;

	private GameObject[] gameObjectsToActivateOnStart;

	public MinigameGameObject[] minigameGameObjectsOnStart;

	private void Start()
	{
		this.gameObjectsToActivateOnInit = new GameObject[this.minigameGameObjectsOnInit.Length];
		for (int i = 0; i < this.minigameGameObjectsOnInit.Length; i++)
		{
			if (this.minigameGameObjectsOnInit[i].gameObjectRoot.name == "Player")
			{
				this.minigameGameObjectsOnInit[i].gameObjectRoot = this.minigameGameObjectsOnInit[i].gameObjectRoot.GetComponent<Truck>().truckGO;
			}
			if (!string.IsNullOrEmpty(this.minigameGameObjectsOnInit[i].gameObjectPath))
			{
				this.gameObjectsToActivateOnInit[i] = this.minigameGameObjectsOnInit[i].gameObjectRoot.Find(this.minigameGameObjectsOnInit[i].gameObjectPath).gameObject;
			}
			else
			{
				this.gameObjectsToActivateOnInit[i] = this.minigameGameObjectsOnInit[i].gameObjectRoot.gameObject;
			}
			if (this.minigameGameObjectsOnInit[i].doRecursively)
			{
				this.gameObjectsToActivateOnInit[i].SetActiveRecursively(this.minigameGameObjectsOnInit[i].deactivateOnMinigame);
			}
			else
			{
				this.gameObjectsToActivateOnInit[i].active = this.minigameGameObjectsOnInit[i].deactivateOnMinigame;
			}
		}
		this.gameObjectsToActivateOnStart = new GameObject[this.minigameGameObjectsOnStart.Length];
		for (int j = 0; j < this.minigameGameObjectsOnStart.Length; j++)
		{
			if (this.minigameGameObjectsOnStart[j].gameObjectRoot.name == "Player")
			{
				this.minigameGameObjectsOnStart[j].gameObjectRoot = this.minigameGameObjectsOnStart[j].gameObjectRoot.GetComponent<Truck>().truckGO;
			}
			if (!string.IsNullOrEmpty(this.minigameGameObjectsOnStart[j].gameObjectPath))
			{
				this.gameObjectsToActivateOnStart[j] = this.minigameGameObjectsOnStart[j].gameObjectRoot.Find(this.minigameGameObjectsOnStart[j].gameObjectPath).gameObject;
			}
			else
			{
				this.gameObjectsToActivateOnStart[j] = this.minigameGameObjectsOnStart[j].gameObjectRoot.gameObject;
			}
			if (this.minigameGameObjectsOnStart[j].doRecursively)
			{
				this.gameObjectsToActivateOnStart[j].SetActiveRecursively(this.minigameGameObjectsOnStart[j].deactivateOnMinigame);
			}
			else
			{
				this.gameObjectsToActivateOnStart[j].active = this.minigameGameObjectsOnStart[j].deactivateOnMinigame;
			}
		}
	}

	private void OnStartIntroEffect()
	{
		base.StartCoroutine(this.PlayAnimationsAndChangeState(false, this.minigameGameObjectsOnInit, this.gameObjectsToActivateOnInit));
	}

	private void OnStartGameEffect()
	{
		base.StartCoroutine(this.PlayAnimationsAndChangeState(false, this.minigameGameObjectsOnStart, this.gameObjectsToActivateOnStart));
	}

	private void OnFinished()
	{
		base.StartCoroutine(this.PlayAnimationsAndChangeState(true, this.minigameGameObjectsOnInit, this.gameObjectsToActivateOnInit));
		base.StartCoroutine(this.PlayAnimationsAndChangeState(true, this.minigameGameObjectsOnStart, this.gameObjectsToActivateOnStart));
	}

	/// <summary>
	/// Works in four steps: activate, play clips, wait, then deactivate. For example, a normal HUD
	/// gauge with deactivateOnMinigame true plays its start clip and vanishes at the intro; at the
	/// end it reappears, plays its end clip and stays. A minigame-only gauge with false appears at
	/// the intro and vanishes after its end clip.
	/// </summary>
	private IEnumerator PlayAnimationsAndChangeState(bool onMinigameEnd, MinigameGameObject[] minigameGameObjects, GameObject[] gameObjectsToActivate)
	{
		bool allAnimationsFinished = false;
		for (int i = 0; i < gameObjectsToActivate.Length; i++)
		{
			// On start, only minigame-only objects are switched on; the others are already active
			// from Start.
			if (onMinigameEnd || !minigameGameObjects[i].deactivateOnMinigame)
			{
				if (minigameGameObjects[i].doRecursively)
				{
					gameObjectsToActivate[i].SetActiveRecursively(true);
				}
				else
				{
					gameObjectsToActivate[i].active = true;
				}
			}
		}
		for (int i = 0; i < gameObjectsToActivate.Length; i++)
		{
			if (gameObjectsToActivate[i].animation != null)
			{
				if (onMinigameEnd)
				{
					gameObjectsToActivate[i].animation.clip = minigameGameObjects[i].minigameEndAnim;
				}
				else
				{
					gameObjectsToActivate[i].animation.clip = minigameGameObjects[i].minigameStartAnim;
				}
				gameObjectsToActivate[i].animation.Play();
			}
		}
		// Polls once per frame until no object in the list has a playing Animation. The loop
		// always yields at least one frame, even when nothing plays.
		while (!allAnimationsFinished)
		{
			allAnimationsFinished = true;
			foreach (var go in gameObjectsToActivate)
			{
				if(go.animation && go.animation.isPlaying)
				{
					allAnimationsFinished = false;
				}
			}
			yield return null;
		}
		for (int i = 0; i < gameObjectsToActivate.Length; i++)
		{
			if (onMinigameEnd && !minigameGameObjects[i].deactivateOnMinigame)
			{
				if (minigameGameObjects[i].doRecursively)
				{
					gameObjectsToActivate[i].SetActiveRecursively(false);
				}
				else
				{
					gameObjectsToActivate[i].active = false;
				}
			}
			if (!onMinigameEnd && minigameGameObjects[i].deactivateOnMinigame)
			{
				if (minigameGameObjects[i].doRecursively)
				{
					gameObjectsToActivate[i].SetActiveRecursively(false);
				}
				else
				{
					gameObjectsToActivate[i].active = false;
				}
			}
		}
	}
}
