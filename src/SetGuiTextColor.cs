/*
 * At Start, tints either every renderer under the object's GUIText or only this object's renderer
 * with renderColor.
 */
using UnityEngine;

public class SetGuiTextColor : MonoBehaviour 
{
	public Color renderColor = Color.white;
	
	public bool includeChildren = true;
	
	void Start () 
	{
		if(includeChildren)
		{
			// Reading material gives each renderer its own material instance, so other objects
			// that share the material keep their colour.
			foreach(Renderer r in this.guiText.GetComponentsInChildren<Renderer>())
				r.material.color = renderColor;
		}
		else
		{
			this.renderer.material.color = renderColor;
		}
	}
}
