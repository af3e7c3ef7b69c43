/*
 * Relays the balance game to a GameHUD taken from GameGameObject in Awake: angles go to its angle
 * method, the start shows it with this component and the end hides it. The public BalanceUIStarted
 * and BalanceUIEnded pass on the UI events, once each per pair.
 */
using UnityEngine;

public class BalanceGameUI2 : MonoBehaviour
{
	private bool balanceUIActive = false;
	public Transform GameGameObject;
	private GameHUD GameUI;
	
	void Awake()
	{
		GameUI = GameGameObject.GetComponent<GameHUD>();
	}
	
	void OnBalanceAngle(float arrowAngle)
	{
		GameUI.angle(arrowAngle);
	}
	
	void OnGameStart()
	{
		this.enabled = true;
		GameUI.Show(this);
	}
	
	void OnGameEnd()
	{
		GameUI.Hide();
	}
	
	public void BalanceUIStarted()
	{
		if (balanceUIActive)
		{
			return;
		}
		balanceUIActive = true;
		
		SendMessage("OnBalanceUIStarted");
	}
	
	public void BalanceUIEnded()
	{
		if (!balanceUIActive)
		{
			return;
		}
		
		this.enabled = false;
		
		balanceUIActive = false;
		
		SendMessage("OnBalanceUIEnded");
	}
	
}
