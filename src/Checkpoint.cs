/*
 * Finds the scene's checkpoint handler, counts itself in at start, and reports its index when a
 * Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
	public int index;
	
	private CheckpointHandler _handler;
	
	// Use this for initialization
	void Start () {
		_handler = GameObject.FindObjectOfType(typeof(CheckpointHandler)) as CheckpointHandler;
		_handler.registerCheckpoint(index);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			_handler.triggerCheckpoint(index);
		}
	}
}
