/*
 * Inspector-editable minigame settings: a path under a root transform, two flags, and start and
 * end animation clips.
 */
using UnityEngine;

[System.Serializable]
public class MinigameGameObject {
	
	public string gameObjectPath;
	public Transform gameObjectRoot;
	
	public bool deactivateOnMinigame;
	public bool doRecursively;
	
	public AnimationClip minigameStartAnim;
	public AnimationClip minigameEndAnim;
	
}
