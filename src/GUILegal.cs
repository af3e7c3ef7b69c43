/*
 * Shows a legal panel and moves to the start panel after delayTime seconds or on a touch.
 */
using UnityEngine;

public class GUILegal : MonoBehaviour {
    public float delayTime = 8;
    private float delayTimer;
    private bool activateToContinue = false;
    public UIPanelManager manager;

    void Start() {
        activateToContinue = true;
        delayTimer = delayTime;
    }
    
    void OnEnable() {
        delayTimer = delayTime;
    }

    public void Update() {
        if(activateToContinue) {
            bool next = false;
            delayTimer -= Time.deltaTime;
            
            if(delayTimer < 0) {
                //Go to next section
                next = true;
            }
            
            // Touches count only after two seconds: with delayTime 8, a delayTimer of 5.5 means
            // 2.5 seconds have passed.
            if(Input.touches.Length > 0 && delayTime - delayTimer > 2) {
                next = true;
            }

            if(next) {
                // Cleared so the start panel is requested only once.
                activateToContinue = false;
                manager.BringInImmediate("01 GUI Start"); 
            }
        }
    }
}
