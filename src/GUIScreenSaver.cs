/*
 * Returns to the panel named in lastScreen, which is empty unless assigned.
 */
using UnityEngine;

public class GUIScreenSaver : MonoBehaviour {
    public UIPanelManager manager;

	public string lastScreen = string.Empty;

	public void BackToLastScreen()
    {
        Debug.Log("Switching back to old screen!"+lastScreen);
        manager.BringIn(lastScreen);
    }
}
