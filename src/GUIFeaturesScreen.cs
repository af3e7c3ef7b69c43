/*
 * Prepares the features scroll list and opens a localized video link.
 */
using UnityEngine;
using System.Collections;

public class GUIFeaturesScreen : MonoBehaviour {
	private void Awake () {
		UIScrollList scroll = GetComponentInChildren<UIScrollList>();
		scroll.touchScroll = true;
		StartCoroutine(waitToFix(scroll));
	}
	
	private IEnumerator waitToFix (UIScrollList scroll)
	{
        // Waits two frames before resetting the list to its start position 0.
        yield return null;
        yield return null;	
        scroll.ScrollListTo(0);
    }

	private void WatchVideo () {
		Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/" + "Features" + "/" + "Video");
		if(Application.isWebPlayer) {
			// In the web player the link opens through the page's window.open, in a window named
			// Features.
			Application.ExternalEval("window.open('" + Localization.Instance.GetLocalizedPhrase("WATCH_ME_LINK2") + "','Features')");
		}else {
			Application.OpenURL(Localization.Instance.GetLocalizedPhrase("WATCH_ME_LINK2"));
		}
	}
}
