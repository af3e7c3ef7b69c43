/*
 * Displays ten high score rows for one of two tracks, fetched from DataStorage. Each enable makes
 * the rows' renderers transparent and runs SwitchListener. Players who completed the game get a
 * request with their own email for their track; everyone else gets the top ten of TRACK_2.
 * SwitchListener fades the rows out, updates the track toggles and headline, and requests scores
 * with ShowScore and DownloadTimedOut as callbacks. NavigateAway goes back to the score panel when
 * LevelModel.fromScore is set, otherwise to the start panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIHighscoreScreen : MonoBehaviour {
    public Transform[] scoreList;
    public GameObject scores, loadingIcon;

    /// <summary>
    /// Track id sent in HighscoreRequest: 1 for TRACK_1, 2 for TRACK_2, set by SwitchListener.
    /// </summary>
    private int grabLevelId;
    public UIStateToggleBtn btnTrack1, btnTrack2;
    public SpriteText textTrack;
    void OnEnable()
    {
        Initialize();
    }

    public void NavigateAway()
    {
        Debug.Log("Navigate from Highscore");
        UIPanelManager manager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;

        if (manager != null)
        {
            // fromScore is set by GUIScore.Start and cleared by GUIStartScreen.Start.
            if (LevelModel.Instance.fromScore)
            {
                manager.BringIn("09 GUI Score");
                Debug.Log("09 GUI Score");
            }else
            {
                manager.BringIn("01 GUI Start");
                Debug.Log("01 GUI Start");
            }

        }
        else
        {
            Debug.Log("Could not find UIPanelManager");
        }
    }

    private void Initialize()
    {
        // Fully transparent white, so rows start invisible before ShowScore fades them in.
        Color resetColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        foreach(Transform _parameter in scoreList)
        {
            foreach(Renderer rend in _parameter.GetComponentsInChildren<Renderer>())
            {
                rend.material.color = resetColor;
            }
        }
        
        SelectHighscore();
    }

    private string ConvertPosition(int rank)
    {
        // Pads single-digit ranks to two characters: 7 gives "07", 12 gives "12".
        if(rank < 10)
        {
            return "0" + rank;
        }else
        {
            return rank.ToString();
        }
    }

    public void HideScore(bool showLoadingIcon)
    {
        SpriteText _spriteHighScoreLoader = loadingIcon.GetComponent<SpriteText>();
        if(_spriteHighScoreLoader != null)
        {
            // Resetting the text each time replaces any earlier timeout message.
            _spriteHighScoreLoader.Text = Localization.Instance.GetLocalizedPhrase("HIGHSCORE_LOADING");
        }
        if(showLoadingIcon) {
            iTween.FadeTo(loadingIcon.gameObject, iTween.Hash("alpha", 1, "time", 0.2, "delay", 0.0));
        }
        for(int i = 0; i < scoreList.Length; i++)
        {
            // Row i fades out over i*0.03 seconds after a delay of i*0.02; row 0 has zero time and
            // vanishes at once.
            iTween.FadeTo(scoreList[i].gameObject, iTween.Hash("alpha", 0, "time", i * 0.03, "delay", i * 0.02));
        }
    }

    public void ShowScore(List<UserData> scores)
    {
        iTween.FadeTo(loadingIcon.gameObject, iTween.Hash("alpha", 0, "time", 0.2, "delay", 0.0)); 
        // Always walks ten rows; ranks beyond the returned count become blank rows, and rows past
        // scoreList's length are skipped.
        for(int i = 0; i < 10; i++)
        {
            UserData _userData = (i < scores.Count) ? scores[i] : null;
            string _username = (_userData != null) ? ConvertPosition(_userData.Rank) + " " + _userData.Name : string.Empty;
            string _score = (_userData != null) ? _userData.RaceTime : string.Empty;
            
            if(i < scoreList.Length)
            {
                // Names over 35 characters are cut to 33 plus "...", 36 in all; a 40-character
                // entry keeps its first 33.
                if(_username.Length > 35)
                {
                    _username = _username.Substring(0,33) + "...";
                }
                
                Transform _parameter = scoreList[i];
                ScoreMeter _scoreMeter = _parameter.GetComponent<ScoreMeter>();
                _scoreMeter.ChangeName(_username);
                _scoreMeter.ChangeValue(_score);
                // Draws a line on every second row (1, 3, 5...) that has an entry.
                _scoreMeter.SetUseLine((i % 2 == 1 && _username != string.Empty) ? true : false);
                // Staggered fade-in: row 9 starts after 0.18 seconds and takes 0.27.
                iTween.FadeTo(_parameter.gameObject, iTween.Hash("alpha", 1, "time", i * 0.03, "delay", i * 0.02));
            }
        }
    }

    private void DownloadTimedOut(ErrorId error, IGetRequest<List<UserData>> failedRequest)
    {
        // Only the loading text changes; the rows stay faded out.
        SpriteText _spriteHighScoreLoader = loadingIcon.GetComponent<SpriteText>();
        if(_spriteHighScoreLoader != null)
        {
            _spriteHighScoreLoader.Text = Localization.Instance.GetLocalizedPhrase("HIGHSCORE_LOAD_TIMEOUT");
        }
    }

    private void SelectHighscore()
    {
        if(LevelModel.Instance.hasCompletedGame)
        {
            StartCoroutine(SwitchListener(LevelModel.Instance.trackType, "YourPosition"));
        }else {
            // Without a completed game the screen opens on the TRACK_2 top ten.
            StartCoroutine(SwitchListener(LevelModel.TrackTypes.TRACK_2, "Top10"));
        }
    }

    public IEnumerator SwitchListener(LevelModel.TrackTypes track, string id)
    {
        Debug.Log("switch: " + track + ", id: " + id);
        Color btnSelected = Color.white;
        Color btnInactive = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        // Rows fade out and the loading text shows before anything else changes.
        HideScore(true);

        // A frame passes between hiding, switching track state and sending the request.
        yield return null;
        switch(track)
        {
            case LevelModel.TrackTypes.TRACK_1: 
                grabLevelId = 1;
                // The chosen track's button goes to the Normal state and the other to Active.
                btnTrack1.SetToggleState("Normal");
                btnTrack2.SetToggleState("Active");
                textTrack.Text = Localization.Instance.GetLocalizedPhrase("HIGHSCORE_HEADLINE_TRACK1");
            break;
            
            case LevelModel.TrackTypes.TRACK_2: 
                grabLevelId = 2;
                btnTrack1.SetToggleState("Active");
                btnTrack2.SetToggleState("Normal");
                textTrack.Text = Localization.Instance.GetLocalizedPhrase("HIGHSCORE_HEADLINE_TRACK2");
            break;
        }

        
        yield return null;
        switch(id)
        {
            case "YourPosition":
                // YourPosition adds the player's email to the request; Top10 leaves it out.
                DataStorage.Instance.Request(new HighscoreRequest(LevelModel.Instance.language, Application.platform.ToString(), grabLevelId, LevelModel.Instance.playerEmail, false), ShowScore, DownloadTimedOut);
                break;

            case "Top10":
                DataStorage.Instance.Request(new HighscoreRequest(LevelModel.Instance.language, Application.platform.ToString(), grabLevelId, false), ShowScore, DownloadTimedOut);
                break;
        }
    }
    
    public void Track1()
    {
        // The track buttons always request the top ten, never the player's own position.
        StartCoroutine(SwitchListener(LevelModel.TrackTypes.TRACK_1, "Top10"));
    }

    public void Track2()
    {
        StartCoroutine(SwitchListener(LevelModel.TrackTypes.TRACK_2, "Top10"));
    }
}
