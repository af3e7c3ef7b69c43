/*
 * Stores the chosen track in LevelModel, logs it and opens the how-to panel.
 */
using UnityEngine;

public class GUISelectTrackScreen : MonoBehaviour
{
    

    /// <summary>
    /// Advanced maps to TRACK_1, basic to TRACK_2.
    /// </summary>
    public void SelectTrackAdvanced()
    {
        LevelModel.Instance.trackType = LevelModel.TrackTypes.TRACK_1;
        gotoPage();
    }

    public void SelectTrackBasic()
    {
        LevelModel.Instance.trackType = LevelModel.TrackTypes.TRACK_2;
        gotoPage();
    }

    private void gotoPage()
    {
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "SelectTrack" + "/" + LevelModel.Instance.trackType.ToString() + "/" + "Select");
        // The panel manager is looked up on every call; if none exists, only a log line is
        // written.
        UIPanelManager manager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;

        if (manager != null)
        {
            // Both web players get the _WEB how-to panel; every other platform, editors included,
            // gets the standard one.
            if(Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer) {
                manager.BringIn("06 GUI HowTo");
            }else{
                manager.BringIn("06 GUI HowTo_WEB");
            }

        }
        else
        {
            Debug.Log("Could not find UIPanelManager");
        }
    }
}
