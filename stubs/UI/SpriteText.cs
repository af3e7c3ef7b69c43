// Stand-in for the UI library (EZ GUI): SpriteText, a text shown on screen.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	string text = string.Empty;

	public Color Color = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	// No mesh here: the text is what is shown.
	public void UpdateMesh()
	{
	}
}
