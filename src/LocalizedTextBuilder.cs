using UnityEngine;

public class LocalizedTextBuilder : MonoBehaviour
{
	public string headerKey;
	public Font headerFont;

	public string bodyKey;
	public Font bodyFont;

	// Use this for initialization
	void Awake()
	{
		// Registers for language changes; nothing unsubscribes, so the handler remains attached
		// after this object is destroyed.
		Localization.Instance.OnLocalized += OnLocalized;
	}

	void CreateTextInstance(string textKey, Vector2 offset, Font font)
	{
		GameObject go = new GameObject();
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, 0, 2);
		GUIText gt = go.AddComponent<GUIText>();
		gt.font = font;
		gt.material.color = Color.black;
		// Offsets are measured from this object's GUITexture inset, so the parent must carry a
		// guiTexture.
		gt.pixelOffset = new Vector2(guiTexture.pixelInset.x + offset.x, guiTexture.pixelInset.y + offset.y);
		gt.text = textKey;
	}

	void OnLocalized()
	{
		foreach (Transform child in transform)
		{
			if (child.guiText != null)
			{
				// Each child's current text is used as the lookup key and overwritten with the
				// result.
				child.guiText.text = Localization.Instance.GetLocalizedPhrase(child.guiText.text);
			}
		}
	}
}
