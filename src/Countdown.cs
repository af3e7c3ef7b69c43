/*
 * Runs the pre-race countdown. After timeDelayBeforeStart seconds it steps the HUD through 3, 2, 1
 * and GO about one second apart, then starts the race. Update drains a one-second timer that
 * setState refills, and each time the timer runs out, the switch in Update picks the next state;
 * setState carries out that state's side effects. On track 1 with SASCounter at 0, TWO leads to
 * WAIT, which holds until OnOutroEffectsDone sends the sequence back to TWO. COMPLETE starts the
 * race, disposes the HUD and reveals the speedometer.
 */
using System;
using UnityEngine;

public class Countdown : MonoBehaviour
{
    public Transform CountdownGameObject;

    /// <summary>
    /// These values fall as the digits do and go straight to CountdownHUD2.SetState; WAIT and
    /// COMPLETE send 0 instead.
    /// </summary>
    public const int THREE = 4;
    public const int TWO = 3;
    public const int ONE = 2;
    public const int GO = 1;
    /// <summary>
    /// COMPLETE and WAIT lie outside the 1 to 4 range and are never passed to the HUD themselves.
    /// </summary>
    private const int COMPLETE = 10;
    private const int WAIT = 11;
    /// <summary>
    /// -1 matches no case in Update, so nothing advances until the start delay sets THREE.
    /// </summary>
    private int stateCurrent = -1;

    /// <summary>
    /// Seconds left in the current state; setState refills it to 1.
    /// </summary>
    private float timeCurrent;
    public float timeDelayBeforeStart;
    private bool _hasStarted;

    private bool _active;

    private CountdownHUD2 CoundownHUD;

    public GameObject lightsGreen;
    public GameObject lightsRed;

    private LevelModel.TrackTypes realTrackType;

    // Use this for initialization
    void Start()
    {
        CoundownHUD = CountdownGameObject.GetComponent<CountdownHUD2>();
        CountdownGameObject.gameObject.SetActiveRecursively(true);
        lightsGreen.SetActiveRecursively(false);
        // Red shows from the start until GO swaps the two light groups.
        lightsRed.SetActiveRecursively(true);

        _active = true;
        LevelModel.Instance.ResetGame();

        //split (realtrack) with lenght 1 is _t1 else _t2
        String realtrack = Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 1, 1);
        // A level name ending in 2 gives TRACK_2 and one ending in 1 gives TRACK_1; any other
        // ending leaves the field at its default enum value.
        switch (realtrack)
        {
            case "1":
                realTrackType = LevelModel.TrackTypes.TRACK_1;
                break;
            case "2":
                realTrackType = LevelModel.TrackTypes.TRACK_2;
                break;
        }
    }

    public void Dispose()
    {
        CoundownHUD.Dispose();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_active)
        {
            return;
        }

        if (!_hasStarted)
        {
            timeDelayBeforeStart -= Time.deltaTime;
            // In the frame the delay runs out, THREE's second starts draining at once in the lines
            // below.
            if (timeDelayBeforeStart < 0)
            {
                _hasStarted = true;
                setState(THREE);
            }
        }

        timeCurrent -= Time.deltaTime;
        if (timeCurrent > 0)
        {
            return;
        }

        switch (stateCurrent)
        {
            case THREE:
                setState(TWO);
                break;
            case TWO:
                Debug.Log("###: " + LevelModel.Instance.trackType);
                // Only track 1 with SASCounter still 0 detours through WAIT; every other case goes
                // on to ONE.
                if (LevelModel.Instance.SASCounter == 0 && realTrackType == LevelModel.TrackTypes.TRACK_1)
                {
                    setState(WAIT);
                }
                else
                {
                    setState(ONE);
                }
                break;
            // WAIT never times out; only OnOutroEffectsDone leaves it.
            case WAIT:
                break;
            case ONE:
                setState(GO);
                break;
            case GO:
                setState(COMPLETE);
                break;
        }
    }

    /// <summary>
    /// Re-enters TWO, so after another second Update checks SASCounter again, and on track 1 a
    /// count still at 0 leads back to WAIT.
    /// </summary>
    private void OnOutroEffectsDone()
    {
        setState(TWO);
    }

    private void setState(int state)
    {
        // Each state, COMPLETE included, gets a fresh one-second timer; once that timer runs out
        // after COMPLETE, no case in Update matches and the countdown stays idle.
        timeCurrent = 1;

        stateCurrent = state;
        switch (stateCurrent)
        {
            case THREE:
                CoundownHUD.SetState(stateCurrent);
                break;
            case TWO:
                CoundownHUD.SetState(stateCurrent);
                break;
            case WAIT:
                CoundownHUD.SetState(0);
                LevelModel.Instance.CompletedSAS();
                break;
            case ONE:
                CoundownHUD.SetState(stateCurrent);
                break;
            case GO:
                {
                    CoundownHUD.SetState(stateCurrent);
                    lightsGreen.SetActiveRecursively(true);
                    lightsRed.SetActiveRecursively(false);
                }
                break;
            case COMPLETE:
                {
                    CoundownHUD.SetState(0);
                    LevelModel.Instance.StartRace();
                    Dispose();
                    // SendMessage calls Finished on every component of this GameObject.
                    SendMessage("Finished");

                    // this is sooo hack 
                    Speedmeter Speedmeter = FindObjectOfType(typeof(Speedmeter)) as Speedmeter;
                    // Speedmeter.Start hid this renderer and moved the meter down, so this reveals
                    // it and Show tweens it back up.
                    Speedmeter.renderer.enabled = true;
                    Speedmeter.Show();
                }
                break;
        }
    }
}
