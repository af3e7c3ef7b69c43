/*
 * Scrolls the main texture horizontally every frame by adding speed divided by 1000 to its current
 * offset.
 */
using UnityEngine;

public class AnimateTextureUV : MonoBehaviour 
{
	public float speed;
	
	void Update () 
	{
		float translate = speed / 1000;
		Vector2 anim = renderer.material.GetTextureOffset ("_MainTex");
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(translate, 0)+anim);					
		
	}
}
