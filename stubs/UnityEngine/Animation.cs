// Stand-in for the engine (UnityEngine): legacy Animation, clips, curves and animation events (played by the Frame hook).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		internal bool smooth; // tangents follow the neighbours (keys from AddKey(time, value))

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; smooth = false; }
	}

	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();
		Keyframe[] cache;

		public Keyframe[] keys => cache ??= list.ToArray();
		public int length => list.Count;
		internal Keyframe this[int index] => list[index];

		public int AddKey(float time, float value)
		{
			int i = AddKey(new Keyframe(time, value) { smooth = true });
			if (i >= 0) for (int j = Math.Max(0, i - 1); j <= Math.Min(list.Count - 1, i + 1); j++) Smooth(j);
			return i;
		}

		int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < list.Count && list[i].time < key.time) i++;
			if (i < list.Count && list[i].time == key.time) return -1;
			list.Insert(i, key);
			cache = null;
			return i;
		}

		void Smooth(int i)
		{
			Keyframe k = list[i];
			if (!k.smooth || list.Count < 2) return;
			Keyframe a = list[Math.Max(0, i - 1)], b = list[Math.Min(list.Count - 1, i + 1)];
			k.inTangent = k.outTangent = (b.value - a.value) / (b.time - a.time);
			list[i] = k;
		}

		// Hermite between keys, clamped outside them.
		public float Evaluate(float time)
		{
			int n = list.Count;
			if (n == 0) return 0f;
			if (time <= list[0].time) return list[0].value;
			if (time >= list[n - 1].time) return list[n - 1].value;
			int i = 0;
			while (list[i + 1].time <= time) i++;
			Keyframe k0 = list[i], k1 = list[i + 1];
			float dt = k1.time - k0.time, s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * k0.outTangent * dt
				+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		float setLength;

		// Settable in the stand-in only, for blank placeholder clips; curves lengthen it to their last key.
		public float length
		{
			get
			{
				float l = setLength;
				foreach (var c in curves) if (c.curve.length > 0) l = Math.Max(l, c.curve[c.curve.length - 1].time);
				return l;
			}
			set { setLength = value; }
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// The type argument is ignored here, while in Unity it names the component the
			// property belongs to. Only localPosition and localRotation curves on a transform have
			// any effect when Sample runs.
			curves.RemoveAll(c => c.path == relativePath && c.property == propertyName);
			if (curve != null) curves.Add((relativePath, propertyName, curve));
		}

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		/// <summary>
		/// time and enabled are internal here, so scripts cannot read or set them. In Unity both
		/// are public properties of AnimationState.
		/// </summary>
		internal float time;
		internal bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;

		public AnimationState this[string name] => states.Find(s => s.name == name);

		public bool isPlaying => states.Exists(s => s.enabled);

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

		public bool Play()
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}

		// Stops the others; a state already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) { s.enabled = true; s.time = 0f; }
			return true;
		}

		/// <summary>
		/// No blending happens here: the state switches at once, as with Play. Unity fades over a
		/// time that defaults to 0.3 seconds.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

		internal static void Tick(float dt)
		{
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Animation a in go.GetComponents<Animation>())
					if (a.enabled) foreach (AnimationState s in a.states.ToArray()) if (s.enabled && s.clip != null) a.Advance(s, dt);
			}
		}

		void Advance(AnimationState s, float dt)
		{
			AnimationClip c = s.clip;
			float len = c.length, from = s.time, to = Math.Min(from + dt, len);
			bool end = to >= len;
			Sample(c, to);
			// Events in [from, to), and at the very end on the last step.
			foreach (AnimationEvent e in c.eventList.ToArray())
				if (e.time >= from && (e.time < to || end && e.time <= to) && this) gameObject.SendMessage(e.functionName);
			if (end) { s.enabled = false; s.time = 0f; }
			else s.time = to;
		}

		void Sample(AnimationClip c, float time)
		{
			var rotations = new Dictionary<Transform, float[]>();
			foreach (var (path, property, curve) in c.curves)
			{
				Transform t = path == "" ? transform : transform.Find(path);
				if (t == null || curve.length == 0) continue;
				float v = curve.Evaluate(time);
				char axis = property[property.Length - 1];
				if (property.StartsWith("localPosition."))
				{
					Vector3 lp = t.localPosition;
					if (axis == 'x') lp.x = v; else if (axis == 'y') lp.y = v; else lp.z = v;
					t.localPosition = lp;
				}
				else if (property.StartsWith("localRotation."))
				{
					if (!rotations.TryGetValue(t, out float[] q))
					{
						Quaternion r = t.localRotation;
						rotations[t] = q = new[] { r.x, r.y, r.z, r.w };
					}
					q["xyzw".IndexOf(axis)] = v;
				}
			}
			foreach (var (t, q) in rotations)
			{
				float m = (float)Math.Sqrt(q[0] * q[0] + q[1] * q[1] + q[2] * q[2] + q[3] * q[3]);
				if (m > 1e-6f) t.localRotation = new Quaternion(q[0] / m, q[1] / m, q[2] / m, q[3] / m);
			}
		}
	}
}
