using UnityEngine;

public class RendererStateHandler : MonoBehaviour
{
    /// <summary>
    /// Reached by MiniGameHUDInfo's SetRendererState broadcast; SendMessage calls private methods too.
    /// </summary>
    void SetRendererState(bool state)
    {
        renderer.enabled = state;
    }
}
