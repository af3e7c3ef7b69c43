// Stand-in for the UI library (EZ GUI): UIButton, a button that can be disabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;

	public MonoBehaviour scriptWithMethodToInvoke;

	// Called on scriptWithMethodToInvoke when the button is pressed.
	public string methodToInvoke = string.Empty;
}
