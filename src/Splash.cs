/*
 * Locks the device and keyboard to landscape, sets a 30 second sleep timeout, forces LandscapeLeft
 * if needed, and then loads the level named Application.
 */
using System.Collections;

using UnityEngine;

public class Splash : MonoBehaviour {

	IEnumerator Start () 
	{
		Screen.sleepTimeout    					= 								30;
		
		TouchScreenKeyboard.autorotateToPortrait 						= 				false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown 				= 				false;
		TouchScreenKeyboard.autorotateToLandscapeLeft 					= 				true;
		TouchScreenKeyboard.autorotateToLandscapeRight					= 				true;
		
		Screen.autorotateToLandscapeLeft 		= 		true;
		Screen.autorotateToLandscapeRight 		= 		true;
		
		Screen.autorotateToPortrait				=		false;
		Screen.autorotateToPortraitUpsideDown	=		false;
		
		if(Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation					=		ScreenOrientation.LandscapeLeft;
			// Waits two frames after changing the orientation so the change can apply before the
			// next level loads.
			yield return null;
			yield return null;
		}
		
		// Runs straight away when the screen is already in LandscapeLeft.
		Application.LoadLevel("Application");
	}
}
