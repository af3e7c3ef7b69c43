using UnityEngine;

/// <summary>
/// Has no behaviour; it only serves as a component placed in scenes.
/// </summary>
public class BackgroundResolutionFixer : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
