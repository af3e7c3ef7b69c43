/*
 * Shows a fixed crash-cost label under this object for showTime seconds. Start hides every child
 * renderer and loads the footer phrase. ShowCost sets the text, makes the renderers visible and
 * starts the countdown that Update runs down to HideCost.
 */
using UnityEngine;

public class MiniGameCostOfCrashUI : MonoBehaviour
{
	private const string Euro = "€";

	public float showTime;

	public SpriteText costText;

	public SpriteText footerText;

	private float counter;

	private bool isActive;

	private string footerTextString = string.Empty;

	private void Start()
	{
		this.SetVisibility(false);
		this.footerTextString = Localization.Instance.GetLocalizedPhrase("COST_OF_CRASH_FOOTER");
	}

	private void SetVisibility(bool visible)
	{
		Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = visible;
		}
	}

	public void ShowCost(float cost)
	{
		this.SetVisibility(true);
		// The cost is matched by its string form, so only 10000, 15000, 20000 and 100000 produce
		// text. For example, an int cost of 15000 becomes "15000" and shows "15 000 EUR" with no
		// footer, while any other amount blanks both labels.
		switch (cost.ToString())
		{
		case "10000":
			this.costText.Text = "10 000 EUR";
			this.footerText.Text = this.footerTextString;
			break;
		case "15000":
			this.costText.Text = "15 000 EUR";
			this.footerText.Text = string.Empty;
			break;
		case "20000":
			this.costText.Text = "20 000 EUR";
			this.footerText.Text = this.footerTextString;
			break;
		case "100000":
			this.costText.Text = "100 000 EUR";
			this.footerText.Text = string.Empty;
			break;
		default:
			this.costText.Text = string.Empty;
			this.footerText.Text = string.Empty;
			break;
		}
		// A second call before the timer ends restarts the full showTime.
		this.counter = this.showTime;
		this.isActive = true;
	}

	private void HideCost()
	{
		this.isActive = false;
		this.SetVisibility(false);
	}

	private void Update()
	{
		if (this.isActive)
		{
			this.counter -= Time.deltaTime;
			if (this.counter < 0f)
			{
				this.HideCost();
			}
		}
	}
}
