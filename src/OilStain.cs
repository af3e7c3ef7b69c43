using UnityEngine;

/// <summary>
/// Starts the camera oil splash when the player's rigidbody enters the trigger; it does not change
/// the truck's physics.
/// </summary>
[RequireComponent(typeof(Collider))]

class OilStain : MonoBehaviour {
	float savedAngularDrag;
	float TorqueForce = 2.25e+06f; // (kg*meters^2/second)/second*second = kg*m^2/sec^2

	public OilStain() {
		
	}
	
	// Runs when the script/game is started.
	void Start () {
		collider.isTrigger = true;
	}
		
	// When something enters the Oilspot trigger.
	void OnTriggerEnter(Collider other) {
		if (other != null 
			&& other.rigidbody != null
			&& other.gameObject.tag == "Player"
			) {
			GameObject camera = Camera.main.gameObject;
				// Throws unless the main camera has an OilStainCamera among its children.
				OilStainCamera oilcam = camera.GetComponentInChildren<OilStainCamera>();
				oilcam.SplashMe();
		}
	}
}
