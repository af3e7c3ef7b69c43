/*
 * Handles the pause menu: resuming, quitting the race and opening the how-to panel. UnPause and
 * Exit both undo the isPaused flag and the zero timeScale set by HUD.Pause.
 */
using UnityEngine;

public class PausHUD : MonoBehaviour
{
    public UIPanelManager panelManager;

    public void UnPause()
    {
        LevelModel.Instance.isPaused = false;
        Time.timeScale = 1;


        // A panel name stored in lastPanel is brought back once and then cleared.
        if (!string.IsNullOrEmpty(LevelModel.Instance.lastPanel))
        {
            Debug.Log("Restoring panel");
            UIPanelManager uiManager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
            uiManager.BringIn(LevelModel.Instance.lastPanel);
            LevelModel.Instance.lastPanel = string.Empty;
        }
    }

    public void Exit()
    {
        Debug.Log("QUIT");
        LevelModel.Instance.isPaused = false;
        // Time.timeScale is global and survives a level load, so it is reset before leaving.
        Time.timeScale = 1;
        // Record the quit
        Google.analytics.logPageView(Application.platform + "/" +
            LevelModel.Instance.language + "/" +
            "GameRace/" +
            LevelModel.Instance.trackType.ToString() + "/" +
            "MenuAbort");
        LevelModel.Instance.hasCompletedGame = false;
        LevelModel.Instance.isSavingGhost = true;
        HelloThere.Instance.loadLevel("Application");
    }

    public void HowToPlay()
    {
        // Web player builds on Windows or macOS get the HowTo_WEB panel; every other platform gets
        // HowTo.
        string intro = (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) ? "HowTo_WEB" : "HowTo";
        panelManager.BringIn(intro);
    }
}
