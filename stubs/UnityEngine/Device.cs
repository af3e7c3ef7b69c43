// Stand-in for the engine (UnityEngine): screen and device settings — plain values the scripts and the host set.
namespace UnityEngine
{
	/// <summary>
	/// Only two of Unity's orientation values exist here, with Unity's numbers.
	/// </summary>
	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout = -2;

		internal static void Reset()
		{
			orientation = ScreenOrientation.Portrait;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
			sleepTimeout = -2;
		}
	}

	public class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;

		internal static void Reset() { autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true; }
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}
}
