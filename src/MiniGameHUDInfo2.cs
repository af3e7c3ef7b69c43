/*
 * Drives a GameHUD2 panel through a minigame instead of text overlays. It shows the panel on
 * AnimateInCamera, hides it when the outro effects are done whatever the result, and disposes it
 * on Finished. A major fail is recorded as a plain fail.
 */
using UnityEngine;

public class MiniGameHUDInfo2 : MonoBehaviour
{
	private bool _gameSuccess;

	public int gameIndex;

	public Transform GameGameObject;

	private GameHUD2 GameUI;

	private void Awake()
	{
		this.GameUI = this.GameGameObject.GetComponent<GameHUD2>();
	}

	private void ResetGame()
	{
	}

	private void AnimateInCamera()
	{
		this.GameUI.Show();
	}

	private void OnIntroEffectsStart()
	{
		this.HideOverlay();
	}

	private void OnIntroEffectsDone()
	{
		this.HideOverlay();
	}

	private void OnOutroEffectsStart()
	{
	}

	private void OnOutroEffectsDone()
	{
		if (this._gameSuccess)
		{
			this.GameUI.Hide(true);
		}
		else
		{
			this.GameUI.Hide(true);
		}
	}

	private void OnGameSuccess()
	{
		this._gameSuccess = true;
	}

	private void OnGameFail()
	{
		this._gameSuccess = false;
	}

	private void OnGameMajorFail()
	{
		this.OnGameFail();
	}

	private void HideOverlay()
	{
	}

	private void Finished()
	{
		this.GameUI.Dispose();
	}
}
