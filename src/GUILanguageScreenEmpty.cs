/*
 * Fades the whole screen in and out with iTween, which calls the base class completion method when
 * each fade ends.
 */
using UnityEngine;

public class GUILanguageScreenEmpty : AbstractGUIScreen {
    public override void TransitionIn() 
    {
        base.TransitionIn();
        iTween.FadeTo(gameObject, iTween.Hash( "alpha", 1, "time", 0.6, "delay", 0.6, "oncompletetarget", gameObject, "oncomplete", "TransitionInComplete"));
    }

    public override void TransitionOut() 
    {
        base.TransitionOut();
        // Waits a full second before the 0.3 second fade-out.
        iTween.FadeTo(gameObject, iTween.Hash( "alpha", 0, "time", 0.3, "delay", 1.0, "oncompletetarget", gameObject, "oncomplete", "TransitionOutComplete"));
    }
}
