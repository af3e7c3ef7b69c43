/*
 * Converts seconds to whole milliseconds by truncating, and back; for example 1.2345 becomes 1234.
 */
using UnityEngine;

public class TimeConverter
{
	public static int FloatToTimeInt(float input)
	{
		input *= 1000.0f;
		
		return (int)input;
	}
	
	public static float IntToTimeFloat(int input)
	{
		return input / 1000.0f;
	}
}
