using UnityEngine;

/// <summary>
/// The balance game's panel: an indicator turned to the balance angle. Tells BalanceGameUI2 when
/// it is shown and hidden.
/// </summary>
public class GameHUD : MonoBehaviour
{
	public Transform indicator;
	
	private BalanceGameUI2 ui;
	
	public void angle(float arrowAngle)
	{
		indicator.localEulerAngles = new Vector3(0, 0, arrowAngle);
	}
	
	public void Show(BalanceGameUI2 ui)
	{
		this.ui = ui;
		gameObject.SetActiveRecursively(true);
		ui.BalanceUIStarted();
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
		if (ui != null)
		{
			ui.BalanceUIEnded();
		}
	}
}
