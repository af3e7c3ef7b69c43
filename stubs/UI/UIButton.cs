// Stand-in for the UI library (EZ GUI): UIButton, a button that can be disabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
}
