/*
 * Formats race times as mm:ss:hh and integer costs as space-grouped euro amounts.
 */
using UnityEngine;

public class StringUtils 
{
	public static string ConvertToRaceTime(float time)
	{
		float minutes = time / 60.0f;
		float seconds = time % 60.0f;
		// Gives hundredths of the second. For example, 75.456 s gives minutes 1.2576, seconds
		// 15.456 and fraction 45.6, so the text is 01:15:45.
		float fraction = (seconds - Mathf.Floor(seconds)) * 100.0f;
		
		string timeText = string.Empty;
		
		//Minutes
		timeText += Mathf.Floor(minutes) < 10 ? "0" + Mathf.Floor(minutes).ToString() : Mathf.Floor(minutes).ToString();
		timeText += ":";
		
		//Seconds
		timeText += Mathf.Floor(seconds) < 10 ? "0" + Mathf.Floor(seconds).ToString() : Mathf.Floor(seconds).ToString();
		timeText += ":";
		
		//Fraction
		timeText += Mathf.Floor(fraction) < 10 ? "0" + Mathf.Floor(fraction).ToString() : Mathf.Floor(fraction).ToString();
		
		return timeText;
	}

	public static string ConvertToDamageCost(int cost)
	{
		// Each # prints a digit only where one exists and the spaces are literal, so 1234567 gives
		// "1 234 567" and zero gives only spaces, which Trim empties.
		string s = cost.ToString("### ### ###").Trim();
		
		if(s.Length == 0)
		{
			s = "0";
		}
		return s + " EUR";
	}
}
