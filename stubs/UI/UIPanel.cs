// Stand-in for the UI library (EZ GUI): UIPanel, a panel the UIPanelManager shows and hides.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int index;
}
