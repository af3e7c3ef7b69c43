/*
 * Hides the speedometer while the Player is inside this trigger and shows it again on exit.
 */
using System.Collections;
using UnityEngine;


    public class SpeedmeterTrigger : MonoBehaviour
    {
        private Speedmeter meter;

        private IEnumerator Start()
        {
            // Destroy in Speedmeter.Awake takes effect at the end of the frame, so waiting two
            // frames lets the search find only the speedometer that was kept.
            yield return null;
            yield return null;
            meter = FindObjectOfType(typeof(Speedmeter)) as Speedmeter;
            Debug.Log("Speedmeter name: " + meter.gameObject.name);
        }

        void OnTriggerEnter(Collider other)
        {
            if(other.gameObject.tag == "Player") meter.Hide();
        }

        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player") meter.Show();
        }
    }
