// Stand-in for the UI library (EZ GUI): PackedSprite, a sprite showing a frame of one of its animations.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public Color Color = Color.white;

	public int AnimIndex { get; private set; }

	public int Frame { get; private set; }

	public bool Paused { get; private set; }

	public void PlayAnim(int anim, int frame)
	{
		AnimIndex = anim;
		Frame = frame;
		Paused = false;
	}

	public void PauseAnim()
	{
		Paused = true;
	}
}
