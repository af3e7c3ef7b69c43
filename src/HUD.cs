/*
 * Shows race time, best lap, crash cost and lap count from LevelModel.Instance. Start fills every
 * text once and caches the values. Update, only while raceStarted, rewrites the time and lap count
 * each frame and re-formats crash cost and best lap only when they differ from the cached copies.
 * Pause freezes the game through Time.timeScale.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public SpriteText totalTime;
    public SpriteText bestLapTime;
    public SpriteText costOfCrash;
    public SpriteText numOfLaps;
    /// <summary>
    /// These cached copies are compared in Update, so values that have not changed are not
    /// formatted again.
    /// </summary>
    private int _lastCostOfCrash;

    private float _bestTime;
    private float _currentTime;

    // Use this for initialization
    void Start()
    {
        totalTime.Text = StringUtils.ConvertToRaceTime(LevelModel.Instance.totalTime);
        bestLapTime.Text = StringUtils.ConvertToRaceTime(LevelModel.Instance.bestLapTime);
        costOfCrash.Text = StringUtils.ConvertToDamageCost(LevelModel.Instance.costOfCrash);

        // currentLap counts from 0 and is shown from 1, capped at the total: with 3 laps,
        // currentLap 2 shows 3/3, and so does 3.
        int currentLap = LevelModel.Instance.currentLap + 1;
        if (currentLap > LevelModel.Instance.totalNumOfLaps)
        {
            currentLap = LevelModel.Instance.totalNumOfLaps;
        }
        numOfLaps.Text = currentLap + "/" + LevelModel.Instance.totalNumOfLaps;

        _lastCostOfCrash = LevelModel.Instance.costOfCrash;

        _currentTime = LevelModel.Instance.totalTime;
        _bestTime = LevelModel.Instance.bestLapTime;
    }

    void Update()
    {
        // Before the race starts, the texts keep the values set in Start.
        if (LevelModel.Instance.raceStarted)
        {
            totalTime.Text = StringUtils.ConvertToRaceTime(LevelModel.Instance.totalTime);

            int currentLap = LevelModel.Instance.currentLap + 1;
            if (currentLap > LevelModel.Instance.totalNumOfLaps)
            {
                currentLap = LevelModel.Instance.totalNumOfLaps;
            }
            numOfLaps.Text = currentLap + "/" + LevelModel.Instance.totalNumOfLaps;

            if (LevelModel.Instance.costOfCrash != _lastCostOfCrash)
            {
                _lastCostOfCrash = LevelModel.Instance.costOfCrash;
                costOfCrash.Text = StringUtils.ConvertToDamageCost(_lastCostOfCrash);
            }

            if (LevelModel.Instance.bestLapTime != _bestTime)
            {
                _bestTime = LevelModel.Instance.bestLapTime;
                bestLapTime.Text = StringUtils.ConvertToRaceTime(_bestTime);
            }

            if (LevelModel.Instance.totalTime != _currentTime)
            {
                _currentTime = LevelModel.Instance.totalTime;
                totalTime.Text = StringUtils.ConvertToRaceTime(_currentTime);
            }
        }
    }

    /// <summary>
    /// Clones the text along with its GameObject and parents the clone to the original. It then
    /// offsets the clone 0.002 right and down and tints it dark grey, the same shadow Meter builds.
    /// </summary>
    private GUIText CreateShadow(GUIText fromField)
    {
        GUIText copy = Instantiate(fromField) as GUIText;
        copy.transform.parent = fromField.transform;
        copy.transform.localPosition = new Vector3(0.002f, -0.002f, -0.005f);
        copy.material.color = new Color(0.3f, 0.3f, 0.3f, 1f);

        return copy;
    }

    public void Pause()
    {
        // Set the is paused flag in the level model to true. Set the timescale to 0,
        // this will pause the game
        LevelModel.Instance.isPaused = true;
        // isPaused and timeScale stay set until PausHUD.UnPause or PausHUD.Exit restores both.
        Time.timeScale = 0;

        // Make sure that the WrongWaySign is hidden
        GUIWrongWay wrongWay = FindObjectOfType(typeof(GUIWrongWay)) as GUIWrongWay;
        if (wrongWay != null)
        {
            wrongWay.Hide();
        }
    }

}
