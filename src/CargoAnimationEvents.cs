/*
 * Forwards an animation-done event to the assigned truck as an OnOutroAnimationDone message.
 */
using UnityEngine;

public class CargoAnimationEvents : MonoBehaviour 
{
	public Truck truck;
	
	void ReportAnimationDone()
	{
		truck.SendMessage("OnOutroAnimationDone");
	}
}
