/*
 * Attaches as a component but defines no behaviour of its own.
 */
using UnityEngine;

public class GUIHowToScreen : MonoBehaviour {
	
}
