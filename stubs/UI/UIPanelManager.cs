// Stand-in for the UI library (EZ GUI): UIPanelManager, shows one of the UIPanel objects below it at a time.
using System;
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public static UIPanelManager instance;

	public UIPanel initialPanel;

	// Stand-in only: the panel shown now (null when none).
	public UIPanel CurrentPanel { get; private set; }

	void Awake()
	{
		instance = this;
		Each(p => { if (p.gameObject.activeSelf) p.gameObject.SetActive(false); return false; });
	}

	void Start()
	{
		if (initialPanel != null)
			Show(initialPanel);
	}

	public void BringIn(string name)
	{
		UIPanel p = Each(x => x.gameObject.name == name);
		if (p == null)
			Debug.LogError("UIPanelManager: no panel named \"" + name + "\"");
		else
			Show(p);
	}

	public void BringIn(int index)
	{
		UIPanel p = Each(x => x.index == index);
		if (p == null)
			Debug.LogError("UIPanelManager: no panel with index " + index);
		else
			Show(p);
	}

	public void BringInImmediate(string name)
	{
		BringIn(name);
	}

	public void Dismiss()
	{
		if (CurrentPanel == null)
			return;
		Debug.Log("Panel dismissed: " + CurrentPanel.gameObject.name);
		Hide();
	}

	void Show(UIPanel p)
	{
		if (p == CurrentPanel)
			return;
		Hide();
		CurrentPanel = p;
		Debug.Log("Panel: " + p.gameObject.name);
		p.gameObject.SetActive(true);
		p.gameObject.SendMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
	}

	void Hide()
	{
		UIPanel old = CurrentPanel;
		CurrentPanel = null;
		if (old == null)
			return;
		old.gameObject.SendMessage("TransitionOut", SendMessageOptions.DontRequireReceiver);
		old.gameObject.SetActive(false);
	}

	// The first panel below this object (active or not) that matches.
	UIPanel Each(Func<UIPanel, bool> match)
	{
		return Find(transform, match);
	}

	static UIPanel Find(Transform t, Func<UIPanel, bool> match)
	{
		foreach (Transform child in t)
		{
			UIPanel p = child.GetComponent<UIPanel>();
			if (p != null && match(p))
				return p;
			p = Find(child, match);
			if (p != null)
				return p;
		}
		return null;
	}
}
