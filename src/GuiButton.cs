using UnityEngine;

/// <summary>
/// A button of a GUI screen, as AbstractGUIScreen's click handlers take it.
/// </summary>
public class GuiButton : MonoBehaviour
{
}
