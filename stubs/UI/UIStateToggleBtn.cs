// Stand-in for the UI library (EZ GUI): UIStateToggleBtn, a button showing one of its named states.
using UnityEngine;

public class UIStateToggleBtn : MonoBehaviour
{
	public string StateName { get; private set; }

	public void SetToggleState(string stateName)
	{
		StateName = stateName;
	}
}
