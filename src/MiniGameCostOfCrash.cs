/*
 * When Finished arrives after a plain or a major fail, adds costWhenFail to the level's crash cost
 * and shows it. A success, or no outcome message at all, adds nothing.
 */
using UnityEngine;

public class MiniGameCostOfCrash : MonoBehaviour
{
	public int costWhenFail;

	public MiniGameCostOfCrashUI CostOfCrashUI;

	private bool hasGameFailed;

	private void OnGameSuccess()
	{
		this.hasGameFailed = false;
	}

	private void OnGameFail()
	{
		this.hasGameFailed = true;
	}

	private void OnGameMajorFail()
	{
		this.hasGameFailed = true;
	}

	private void Finished()
	{
		if (this.hasGameFailed)
		{
			LevelModel.Instance.costOfCrash += this.costWhenFail;
			this.CostOfCrashUI.ShowCost(this.costWhenFail);
		}
	}
}
