/*
 * Shows and hides the first sprite found named POPUP_WrongWay, which Start hides and needs to
 * exist. Hide saves its state so RestoreFromPause can bring it back.
 */
using UnityEngine;

public class GUIWrongWay : MonoBehaviour
{
	private GameObject wrongWayText;
	private bool activeLast = false;

	void Start()
	{
		Sprite[] sprites = FindObjectsOfType(typeof(Sprite)) as Sprite[];
		foreach (Sprite currentWrongWay in sprites)
		{
			if (currentWrongWay.gameObject.name == "POPUP_WrongWay")
			{
				wrongWayText = currentWrongWay.gameObject;
				break;
			}
		}
		wrongWayText.active = false;
	}

	public void Hide()
	{
		// Calling Hide twice saves the hidden state, so the later restore keeps it hidden.
		activeLast = wrongWayText.active;
		wrongWayText.active = false;
	}

	public void RestoreFromPause()
	{
		wrongWayText.active = activeLast;
	}

	public void activateWrongWay()
	{
		wrongWayText.active = true;
	}

	public void deactivateWrongWay()
	{
		wrongWayText.active = false;
	}

}
