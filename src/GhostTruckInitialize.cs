/*
 * Keeps just one of two ghost trucks, chosen by the truck type stored for the current level, and
 * hands that truck's Animation to the GhostFader on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostTruckInitialize : MonoBehaviour {
    public GameObject truck3;
    public Animation truck3Anim;
    public GameObject truck4;
    public Animation truck4Anim;

	static Dictionary<string, int> truckTypeLookup;

    // use this for initialization
    void Start() {
        // Only the last character of the level name goes into the key, so a level named Level2
        // reads BestGhostScore_2_TRUCK.
        string loadID = "BestGhostScore_" + Application.loadedLevelName[Application.loadedLevelName.Length - 1] + "_TRUCK";
        string type = PlayerPrefs.GetString(loadID);
        Debug.Log("last used truck: " + type + ", from id: " + loadID);
        switch (type) {
            case "WHEEL_3":
                this.GetComponent<GhostFader>().fadeAnimation = truck3Anim;
                GameObject.Destroy(truck4);
                break;
            // Any stored value other than WHEEL_3, or no stored value, keeps the four-wheel truck.
            default:
                this.GetComponent<GhostFader>().fadeAnimation = truck4Anim;
                GameObject.Destroy(truck3);
                break;
        }
    }
}
