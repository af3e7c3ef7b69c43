/*
 * Holds a prefab, an item count and an offset; no behaviour.
 */
using UnityEngine;

public class EZGuiObjectPlacer : MonoBehaviour
{
	public GameObject prefab;
	public int numItems = 10;
	public float offset = 5;
}
