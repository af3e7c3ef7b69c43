/*
 * Logs a page view of platform, language and name on each enable.
 */
using UnityEngine;

public class GUIAnalytics : MonoBehaviour {
    public string name;

    void OnEnable()
    {   
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + name);
    }
}
