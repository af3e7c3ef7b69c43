/*
 * Holds one inspector-set title string and has no behaviour of its own.
 */
using UnityEngine;

public class AnalyticGame : MonoBehaviour
{
	public string GameTitle;
}
