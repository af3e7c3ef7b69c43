using UnityEngine;

/// <summary>
/// Base for panel screens: subclasses call base.TransitionIn/Out first so the completion flags
/// reset before their own tweens start.
/// </summary>
public class AbstractGUIScreen : MonoBehaviour {
    public ScreenController controller;
    public Transform background;
    public bool isTransitionInComplete = false; // Sets to true when the "in-transition" is executed
    public bool isTransitionOutComplete = false; // Used to set flag when transition is completed so game can be swapped out
    public bool isButtonClicked = false; //  Used to set flag when button is pressed to prevent multiple presses

    protected bool disableButtons = false; //  Used to un/disable buttons on GUI screens
    /// <summary>
    /// Mid-grey with zero alpha, for subclasses that fade elements back to invisible.
    /// </summary>
    protected Color resetColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);

    protected virtual void OnLocalize() {

    }

    /// <summary>
    /// Localize before Reset so text is in place when the screen first shows.
    /// </summary>
    public virtual void Start() {
        OnLocalize();

        useGUILayout = false;

        Reset();
    }

    public virtual void Update() { } // Do nothing here

    /// <summary>
    /// Calls reset functino when Scene loaded
    /// </summary>
    public virtual void OnEnable() {
        Reset();
    }

    public virtual void OnDisable() { }

    /// <summary>
    /// Clears all per-visit flags; runs on both Start and OnEnable, so a re-shown screen accepts
    /// clicks again.
    /// </summary>
    protected virtual void Reset() {
        isTransitionInComplete = false;
        isTransitionOutComplete = false;
        isButtonClicked = false;
        disableButtons = false;
    }

    /// <summary>
    /// Moves the backdrop to z -2 while transitioning; TransitionInComplete sets it back to -1.
    /// </summary>
    public virtual void SetBackdrop() {
        if(background) {
            background.gameObject.SetActiveRecursively(true);
            background.localPosition = new Vector3(background.localPosition.x, background.localPosition.y, -2);
        }
        // Re-enables buttons whenever the backdrop is shown.
        disableButtons = false;
    }

    //--------------------------------
    // Transition code
    //--------------------------------
    /// <summary>
    /// Base transition. All GUI screens need to call base.TransitionIn(); before adding TransitionIn code!!!
    /// </summary>
    public virtual void TransitionIn() {
        isTransitionInComplete = false;
    }

    /// <summary>
    /// Is set as delegate to some tweening functions so we know exactly when things has been tweened to their in state.
    /// </summary>
    public virtual void TransitionInComplete() {
        isTransitionInComplete = true;
        if(background) {
            background.localPosition = new Vector3(background.localPosition.x, background.localPosition.y, -1);
        }
    }

    public virtual void TransitionOut() {
        isTransitionOutComplete = false;
    }

    public virtual void TransitionOutComplete() {
        isTransitionOutComplete = true;
    }
    
    //--------------------------------
    // Button Events 
    //--------------------------------
    public virtual void OnButtonClick(GuiButton button) {

        isButtonClicked = true;
    }

    public virtual void OnButtonDoubleClick(GuiButton button) {

        isButtonClicked = true;
    }
}
