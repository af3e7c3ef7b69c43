/*
 * Collects a name and email for posting a high score. Update checks both fields every frame and
 * enables the submit button only while the name is non-empty and the email passes IsValidEmail.
 * Submit stores the values in LevelModel and PlayerPrefs and sends an EnterHighscore request with
 * the race results. On success it waits a second, closes the progress dialog and brings in the
 * highscore panel; on failure it shows the submit button again plus an alert whose button leads to
 * the score panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GUIEnterName : MonoBehaviour 
{
	public Font entryFont;
    public UIBtnChangePanel submitButton;
    public UITextField txtName;
    public UITextField txtEmail;
    /// <summary>
    /// validToSend is rewritten every frame by Update; scoreSubmitted stops a second request once
    /// one is sent and is cleared only by OnEnable.
    /// </summary>
    private bool validToSend = false;
    private bool scoreSubmitted = false;
    public SpriteText loadingText;
    
    private void ShowLoadingTextEditor(string txt)
    {
        loadingText.Text = txt;
        loadingText.gameObject.SetActiveRecursively(true);
    }

    void OnEnable()
    {
        txtName.Text = LevelModel.Instance.playerName;
        txtEmail.Text = LevelModel.Instance.playerEmail;
        scoreSubmitted = false;
        StartCoroutine(waitToHide());
    }

    /// <summary>
    /// Waits one frame before hiding the loading text.
    /// </summary>
    private IEnumerator waitToHide()
    {
        yield return null;
         loadingText.gameObject.SetActiveRecursively(false);
    }

	public void Submit()
	{
        // Both guards must hold: a valid form and no request already sent.
        if(validToSend && !scoreSubmitted)
        {
            // Hiding the button also blocks repeat presses while the request runs.
            submitButton.gameObject.SetActiveRecursively(false);

            LevelModel.Instance.playerName = txtName.Text;
            LevelModel.Instance.playerEmail = txtEmail.Text;
            PlayerPrefs.SetString("Username", LevelModel.Instance.playerName);
            PlayerPrefs.SetString("Useremail", LevelModel.Instance.playerEmail);

            // Any track type other than TRACK_2 keeps the default id 1.
            int trackId = 1;
            switch(LevelModel.Instance.trackType)
            {
                case LevelModel.TrackTypes.TRACK_1:
                    trackId = 1;
                    break;

                case LevelModel.TrackTypes.TRACK_2:
                    trackId = 2;
                    break;
            }

            // postedScore tells GUIScore to remove its highscore button the next time it is
            // enabled.
            LevelModel.Instance.postedScore = true;
            scoreSubmitted = true;
            EtceteraAndroid.showProgressDialog(Localization.Instance.GetLocalizedPhrase("CONNECTION_POSTING_SCORE"), string.Empty);
            // Times go through TimeConverter.FloatToTimeInt before sending, and the result comes
            // back through OnSaveSuccess or OnSaveFailed.
            DataStorage.Instance.Request(new EnterHighscore(TimeConverter.FloatToTimeInt(LevelModel.Instance.totalTime), TimeConverter.FloatToTimeInt(LevelModel.Instance.bestLapTime), LevelModel.Instance.timesFallOver, LevelModel.Instance.costOfCrash, trackId, LevelModel.Instance.playerName, LevelModel.Instance.playerEmail, LevelModel.Instance.language, Application.platform.ToString(), true), OnSaveSuccess, OnSaveFailed);
        }
	}

    public void OnSaveSuccess(List<UserData> success)
    {
        StartCoroutine(waitToChange());
        string category = Application.platform + "/" + LevelModel.Instance.language + "/GUI/EnterName/" + "HighScorePublish";
        string eventName = "HighScore";
        string label = LevelModel.Instance.language;
        string value = Application.platform.ToString();
        
        Google.analytics.logEvent(category, eventName, label, value);
    }

    private IEnumerator waitToChange()
    {
        // Keeps the progress dialog up for one more second before switching panels.
        yield return new WaitForSeconds(1);
        HideProgress();
        UIPanelManager.instance.BringInImmediate("05 GUI Highscore"); 
        
    }

    public void OnSaveFailed(ErrorId error, IGetRequest<List<UserData>> failedRequest)
    {
        HideProgress();
        submitButton.gameObject.SetActiveRecursively(true);
        // Subscribes just before showing the alert; OnAlertButtonClicked unsubscribes itself, so
        // each failure adds and removes one handler.
        EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
        EtceteraAndroid.showAlert(Localization.Instance.GetLocalizedPhrase("CONNECTION_FAILED_HEAD"), Localization.Instance.GetLocalizedPhrase("CONNECTION_FAILED_BODY"), Localization.Instance.GetLocalizedPhrase("CONNECTION_MESSAGE_OK"));
        Debug.Log("Error: " + error + "  Message: " + failedRequest);
    }
    
    private void HideProgress()
    {
        EtceteraAndroid.hideProgressDialog();
    }

    private void OnAlertButtonClicked( string button )
    {
        // remove the event handler
        EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
        UIPanelManager.instance.BringInImmediate("09 GUI Score"); 
    }

    public void Update()
    {
        validToSend = false;
        
        // The null-or-empty check runs first, so the email test never sees empty text.
        if (!string.IsNullOrEmpty(txtName.Text) && !string.IsNullOrEmpty(txtEmail.Text))
        {
            validToSend = (txtName.Text.Length > 0 && txtEmail.Text.IsValidEmail());
        }

        submitButton.controlIsEnabled = validToSend;
    }
}
