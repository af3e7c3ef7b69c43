/*
 * At Start, including in edit mode, sets the shared material's render queue, which affects every
 * renderer using that material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderQueueOnAwake : MonoBehaviour {

	public int queue;

	public SetRenderQueueOnAwake () {	}

	void Start () 
	{
		renderer.sharedMaterial.renderQueue	=	queue;
	}
}
