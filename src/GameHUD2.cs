using UnityEngine;

/// <summary>
/// The mini-game info panel shown by MiniGameHUDInfo2.
/// </summary>
public class GameHUD2 : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void Hide(bool immediate)
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void Dispose()
	{
		Destroy(gameObject);
	}
}
