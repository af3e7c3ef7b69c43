/*
 * Shows the results of a finished race and offers posting them to Facebook or the highscore list.
 * OnEnable removes the highscore button once a score has been posted, and the Facebook button in
 * the local version. Start sets fromScore so the highscore screen returns here, fills the three
 * score meters and fades them in. SubmitFacebook builds a localized post from the track, total
 * time and crash cost, then hides its button.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GUIScore : MonoBehaviour 
{
    /// <summary>
    /// Not used.
    /// </summary>
    private const int MaxPostTries = 3;
    public GameObject submitHighscoreButton;
    public GameObject submitFacebookButton;
    public Transform[] parametersList;
    private int numPostTries;
    private bool loggingIn;
    private bool posting;
    private bool canPost = true;
	
    private void OnEnable()
    {
        // postedScore is set by GUIEnterName.Submit; clearing it here means the button is removed
        // only on the first enable after a post.
        if(LevelModel.Instance.postedScore)
        {
            DestroyObject(submitHighscoreButton);
            LevelModel.Instance.postedScore = false;
        }

        if(LevelModel.Instance.isLocalVersion)
        {
            DestroyObject(submitFacebookButton);
        }
    }

	// Use this for initialization
	private void Start () 
    {
            LevelModel.Instance.fromScore = true;
            submitFacebookButton.SetActiveRecursively(true);


            LevelModel.Instance.isSavingGhost = false;

        Debug.Log("User drive time: " + LevelModel.Instance.totalTime + " , save: " + TimeConverter.FloatToTimeInt(LevelModel.Instance.totalTime));

        // Meter order is fixed: 0 crash cost, 1 best lap, 2 total time; any further entries fade
        // in without a value.
        for(int i = 0; i < parametersList.Length;i++)
        {
            ScoreMeter _scoreMeter = parametersList[i].GetComponent<ScoreMeter>();
            switch(i)
            {
                case 0:
                    _scoreMeter.ChangeValue(StringUtils.ConvertToDamageCost(LevelModel.Instance.costOfCrash));
                    break;

                case 1:
                    _scoreMeter.ChangeValue(StringUtils.ConvertToRaceTime(LevelModel.Instance.bestLapTime));
                    break;

                case 2:
                   
                    _scoreMeter.ChangeValue(StringUtils.ConvertToRaceTime(LevelModel.Instance.totalTime));
                    break;
            }
        
            
            // Staggered fade-in with delays of 0.08, 0.16 and 0.24 seconds for the first three
            // meters.
            iTween.FadeTo(parametersList[i].gameObject, iTween.Hash("alpha", 1, "time", 0.2, "delay", (i + 1) * 0.08));
        }

        posting = false;
        canPost = true;
	}

    public void SubmitFacebook()
    {
        Debug.Log("Submitting to facebook: " + canPost);
        if(canPost)
        {
            string link = Localization.Instance.GetLocalizedPhrase("FACEBOOK_POST_LINK");
            string icon = Localization.Instance.GetLocalizedPhrase("FACEBOOK_ICON");
            string linkText = Localization.Instance.GetLocalizedPhrase("FACEBOOK_NAME");
            string message = LocalizedFBMessage();
            string postTitle = Localization.Instance.GetLocalizedPhrase("FACEBOOK_POST_TITLE");
            FacebookGlobal.PostFBFeed(message, link, icon, linkText, postTitle);
            Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "Score" + "/" + "Facebook");
            // Hiding the button afterwards is what stops repeat posts from this screen.
            submitFacebookButton.SetActiveRecursively(false);
        }
    }

    private string LocalizedFBMessage() {
        // Any track other than TRACK_1 uses the TRACK2 phrase; the formatted race time and the
        // crash cost fill format slots 0 and 1.
        string phrase = LevelModel.Instance.trackType == LevelModel.TrackTypes.TRACK_1 ? "FACEBOOK_SHARE_TRACK1" : "FACEBOOK_SHARE_TRACK2";
        return string.Format(Localization.Instance.GetLocalizedPhrase(phrase), StringUtils.ConvertToRaceTime(LevelModel.Instance.totalTime), LevelModel.Instance.costOfCrash);
    }
}
