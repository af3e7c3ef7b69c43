/*
 * Holds static volume levels for each game sound, ranging from 0.13 for the truck to 0.9 for
 * countdown and boost.
 */
using UnityEngine;

public class SoundLevels {

	public static float Buttons				=			0.6f;
	public static float Coundown			=			0.9f;
	public static float Boost				=			0.9f;
	public static float Skid				=			0.25f;
	public static float MinigameFailed		=			0.7f;
	
	public static float Truck				=			0.13f;
	public static float ForkUp				=			0.3f;
	public static float ForkDown			=			0.3f;
	
	public static float Complete			=			0.5f;
	
}
