// Stand-in for the engine (UnityEngine): Input, with stand-in-only setters the host uses to feed axes, tilt and touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] current = new Touch[0];

		public static Vector3 acceleration { get; private set; }
		// The host feeds no mouse: it stays where it is.
		public static Vector3 mousePosition => Vector3.zero;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

		public static Touch[] touches => (Touch[])current.Clone();
		public static int touchCount => current.Length;

		// Stand-in only.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }

		// Stand-in only: new touches are at Began for the next frame, then Stationary; 0 ends them all.
		public static void SetTouchCount(int count)
		{
			var next = new Touch[count];
			for (int i = 0; i < count; i++)
				next[i] = i < current.Length ? current[i] : new Touch { phase = TouchPhase.Began };
			current = next;
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < current.Length; i++) current[i].phase = TouchPhase.Stationary;
		}

		internal static void Reset()
		{
			axes.Clear();
			acceleration = Vector3.zero;
			current = new Touch[0];
		}
	}
}
