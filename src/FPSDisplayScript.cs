/*
 * Counts frames in each real-time window of about one second, ignoring timeScale, and draws the
 * last count as a label near the top of the screen.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
    private float timeA;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;

    void Start()
    {
        timeA = Time.realtimeSinceStartup;
		DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (Time.realtimeSinceStartup - timeA <= 1)
        {
            fps++;
        }
        else
        {
            // The +1 includes the frame that closes the window, which is not counted by fps++.
            lastFPS = fps + 1;
            timeA = Time.realtimeSinceStartup;
            fps = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS, textStyle);
    }
}
