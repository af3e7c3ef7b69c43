// Stand-in for the UI library (EZ GUI): UIScrollList, a scrolling list of UIListItem rows.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public bool touchScroll;

	public MonoBehaviour scriptWithMethodToInvoke;

	// Called on scriptWithMethodToInvoke when a row is picked.
	public string methodToInvoke = string.Empty;

	// 0 = top, 1 = bottom.
	public float ScrollPosition { get; private set; }

	public IUIListObject SelectedItem { get; private set; }

	// Stand-in only: the list rows were last added to, while it is alive and active.
	static UIScrollList lastFilled;

	public static UIScrollList Open
	{
		get { return lastFilled != null && lastFilled.gameObject.activeInHierarchy ? lastFilled : null; }
	}

	// The rows, in order (the UIListItem children).
	public List<UIListItem> Items
	{
		get
		{
			List<UIListItem> items = new List<UIListItem>();
			foreach (Transform child in transform)
			{
				UIListItem item = child.GetComponent<UIListItem>();
				if (item != null)
					items.Add(item);
			}
			return items;
		}
	}

	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		UIListItem item = go.GetComponent<UIListItem>();
		if (item == null)
			item = go.AddComponent<UIListItem>();
		item.Text = text;
		lastFilled = this;
		return item;
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		int count = Items.Count;
		ScrollListTo(count > 1 ? (float)index / (count - 1) : 0f);
	}

	public void ScrollListTo(float pos)
	{
		ScrollPosition = Mathf.Clamp01(pos);
	}

	// Stand-in only: picks row `row` as a tap would.
	public void PickItem(int row)
	{
		List<UIListItem> items = Items;
		if (row < 0 || row >= items.Count)
		{
			Debug.LogError("UIScrollList: no row " + row + " (" + items.Count + " rows)");
			return;
		}
		SelectedItem = items[row];
		Debug.Log("Picked: " + items[row].Text);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			MethodInfo m = scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				Debug.LogError("UIScrollList: " + scriptWithMethodToInvoke.GetType().Name + " has no " + methodToInvoke);
			else
				m.Invoke(scriptWithMethodToInvoke, null);
		}
	}
}
