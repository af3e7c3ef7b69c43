/*
 * Describes a camera effect that is started on a camera, updated, and reports completion.
 */
using UnityEngine;

public interface ICameraAffector
{
	void Start( Camera camera );
	void Update();
	
	bool Done { get; }
}
