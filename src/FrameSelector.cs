using UnityEngine;

/// <summary>
/// Has no behaviour; it only serves as a component placed in scenes.
/// </summary>
public class FrameSelector : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
	
	}
}
