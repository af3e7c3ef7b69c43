/*
 * While the player is inside this trigger, the truck's forced speed reduction is on. _active keeps
 * repeated entries from enabling it again until the player leaves.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SpeedReduction : MonoBehaviour
{
	private bool _active;
	
	void Start()
	{
		_active = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (_active)
		{
			if(other.gameObject.tag == "Player")
			{
				_active = false;
				Truck t = other.gameObject.GetComponent<Truck>();
				t.EnableTruckForceSpeedReduction();
			}
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if (other.gameObject.tag == "Player" && !_active)
		{
			_active = true;
			Truck t = other.gameObject.GetComponent<Truck>();
			t.DisableTruckForceSpeedReduction();
		}
	}
}
