// Stand-in for the UI library (EZ GUI): EZScreenPlacement, places an object on screen (a component only).
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
}
