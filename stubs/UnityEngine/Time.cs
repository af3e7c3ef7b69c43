// Stand-in for the engine (UnityEngine): simulated Time and the coroutine yield types.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, fixedTimeD, realD, levelLoadD;
		internal static float frameDelta;
		internal static bool inFixed;

		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
		/// <summary>
		/// smoothDeltaTime is the raw frame delta in this stub; Unity smooths it over frames.
		/// </summary>
		public static float smoothDeltaTime => frameDelta;
		public static float time => (float)(inFixed ? fixedTimeD : timeD);
		public static float fixedTime => (float)fixedTimeD;
		public static float timeSinceLevelLoad => (float)(timeD - levelLoadD);
		public static float realtimeSinceStartup => (float)realD;

		internal static void Reset()
		{
			timeD = fixedTimeD = realD = levelLoadD = 0;
			frameDelta = 0;
			inFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double waitUntil;
		internal Coroutine waitFor;
		internal int lastFrame = -1;
	}

	// Waits while keepWaiting is true; being an IEnumerator it runs like a nested routine.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
}
