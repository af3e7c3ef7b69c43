// Stand-in for the UI library (EZ GUI): Sprite, a plain sprite (a component only).
using UnityEngine;

public class Sprite : MonoBehaviour
{
}
