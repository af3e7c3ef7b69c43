using UnityEngine;

public class RendererStateHandler : MonoBehaviour
{
    /// <summary>
    /// Not called in this file; SendMessage can reach it despite being private.
    /// </summary>
    void SetRendererState(bool state)
    {
        renderer.enabled = state;
    }
}
