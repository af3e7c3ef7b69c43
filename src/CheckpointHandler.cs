using UnityEngine;

public class CheckpointHandler : MonoBehaviour {

	private int _checkpointIndex;
	private int _checkpointsTotal;
	
	/// <summary>
	/// Checkpoint numbering here starts at 1, not 0.
	/// </summary>
	private void Reset()
	{
		_checkpointIndex = 1;
	}
	
	// Use this for initialization
	public void Start () {
		Reset();
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	/// <summary>
	/// The index is ignored and only the total is counted, so duplicate indices still add to the
	/// total.
	/// </summary>
	public void registerCheckpoint(int index)
	{
		_checkpointsTotal++;
	}
	
	public void triggerCheckpoint(int index)
	{
		// Only the checkpoint matching _checkpointIndex logs anything; it then moves the index on
		// to the next checkpoint, back to 1 after the last.
		if (index == _checkpointIndex)
		{
			Debug.Log("REACHED CHECKPOINT " + index  + "/" + _checkpointsTotal);
			_checkpointIndex = _checkpointIndex % _checkpointsTotal + 1;
		}
	}
	
}
