/*
 * Resets score-flow flags when the start panel is used, and re-enables its buttons shortly after
 * it transitions in.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GUIStartScreen : MonoBehaviour
{
    public UIPanel panel;
    
    void Start()
    {
        LevelModel.Instance.fromScore = false;
    }

    public void TransitionIn()
    {
        // Cleared so the highscore screen opens on the top ten rather than the player's position.
        LevelModel.Instance.hasCompletedGame = false;
        // Started by name, with 0.1 as the delay in seconds.
        StartCoroutine("EnableButtons", 0.1f);
    }

    System.Collections.IEnumerator EnableButtons(float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (UIButton button in panel.GetComponentsInChildren<UIButton>())
            button.controlIsEnabled = true;
    }

    public void TransitionOut()
    {
    }
}
