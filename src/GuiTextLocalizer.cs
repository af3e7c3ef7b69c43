/*
 * Keeps the text of a SpriteText on the same object, or failing that its GUIText, set to the
 * phrase for phraseKey. The text is filled in Start and again whenever Localization raises
 * OnLocalized after a language load.
 */
using UnityEngine;

public class GuiTextLocalizer : MonoBehaviour 
{
	public string phraseKey = string.Empty;
	
	private SpriteText text;
	
	void Awake()
	{
		text = GetComponent<SpriteText>();
		
		if(text != null)
		{
			Localization.Instance.OnLocalized += OnLocalized;			
		}
		else if(guiText != null)
		{
			Localization.Instance.OnLocalized += OnGuiTextLocalized;
		}
	}
	
	void OnDestroy()
	{
		// Both handlers are removed because either one may have been subscribed, and removing a
		// handler that was never added has no effect.
		Localization.Instance.OnLocalized -= OnLocalized;
		Localization.Instance.OnLocalized -= OnGuiTextLocalized;
	}
	
	void Start()
	{
		if(text != null)
		{
			text.Text = Localization.Instance.GetLocalizedPhrase(phraseKey);
			text.UpdateMesh();
		}
		else if(guiText != null)
		{
			OnGuiTextLocalized();
		}
		else
		{
			Debug.LogWarning("Found localizer on GameObject without SpriteText. GO: " + gameObject.name);
		}
	}
	
	void OnLocalized()
	{
		if(text != null)
		{
			text.Text = Localization.Instance.GetLocalizedPhrase(phraseKey);	
			text.UpdateMesh();
		}
		else
		{
			Debug.LogWarning("null text component on: " + gameObject.name);
		}
	}
	
	void OnGuiTextLocalized()
	{
		guiText.text = Localization.Instance.GetLocalizedPhrase(phraseKey);	
	}
}
