// Stand-in for the engine (UnityEngine): the host's side of the engine (scenes, the frame loop, lifecycle, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, double time)> pendingDestroy = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static string pendingLevel;
		static bool inFrame;
		internal static int building;

		public static IEnumerable<GameObject> AllObjects => objects.Where(g => !g.destroyed).ToArray();

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else DoLoad(name);
		}

		static void DoLoad(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.kept) DestroyNow(g);
			Compact();
			Application.loadedLevelName = name;
			Time.levelLoadD = Time.timeD;
			Build(build);
		}

		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject g in objects.ToArray()) SyncObject(g);
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void RunSeconds(float seconds)
		{
			double end = Time.realD + seconds - 1e-6;
			while (Time.realD < end) Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				Time.realD += FrameTime;
				// The frame's delta is always FrameTime times timeScale here, whereas in Unity it
				// follows the real length of each frame.
				Time.frameDelta = FrameTime * Time.timeScale;
				Time.timeD += Time.frameDelta;
				DestroyDue();
				RunStarts();
				while (Time.fixedDeltaTime > 0 && Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6)
				{
					Time.fixedTimeD += Time.fixedDeltaTime;
					Time.inFixed = true;
					try
					{
						Each("FixedUpdate");
						EngineHooks.CallFixedStep(Time.fixedDeltaTime);
					}
					finally { Time.inFixed = false; }
				}
				RunStarts();
				Each("Update");
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.owner.destroyed) c.done = true;
					if (!c.done && c.lastFrame != Time.frameCount) Step(c);
				}
				coroutines.RemoveAll(c => c.done);
				EngineHooks.CallFrame(Time.frameDelta);
				Each("LateUpdate");
				DestroyDue();
				string level = pendingLevel;
				pendingLevel = null;
				if (level != null) DoLoad(level);
			}
			finally { inFrame = false; }
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			scenes.Clear();
			pendingLevel = null;
			inFrame = false;
			building = 0;
			FrameTime = 0.02f;
			Time.Reset();
			Application.Reset();
			Random.seed = 0;
			EngineHooks.CallResetState();
		}

		// Destroys asked for between frames (by the host or a scene build) are done before the next frame's Start.
		static void DestroyDue()
		{
			for (int i = 0; i < pendingDestroy.Count; i++)
			{
				if (pendingDestroy[i].time > Time.timeD + 1e-5) continue;
				Object o = pendingDestroy[i].obj;
				pendingDestroy.RemoveAt(i--);
				DestroyNow(o);
			}
			Compact();
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		static void Each(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Call(b, name);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject>();
			AddTree(root.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.children) AddTree(c, list);
		}

		internal static void SyncTree(GameObject root)
		{
			if (building == 0) foreach (GameObject g in Tree(root)) SyncObject(g);
		}

		static void SyncObject(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour b) Sync(b);
		}

		// Brings one script's Awake/OnEnable/OnDisable state in line with its object's activation and its enabled flag.
		internal static void Sync(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed) return;
			if (!b.go.activeInHierarchy)
			{
				StopCoroutines(b);
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed) return;
			}
			bool want = b.en && b.go.activeInHierarchy;
			if (want != b.live)
			{
				b.live = want;
				Call(b, want ? "OnEnable" : "OnDisable");
			}
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, b)) c.done = true;
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = Tree(g);
				foreach (GameObject x in tree)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour b)
						{
							StopCoroutines(b);
							if (b.live) { b.live = false; Call(b, "OnDisable"); }
						}
				foreach (GameObject x in tree)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
				g.transform.parentT?.children.Remove(g.transform);
				foreach (GameObject x in tree)
				{
					x.destroyed = true;
					foreach (Component c in x.comps) c.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is MonoBehaviour b)
				{
					StopCoroutines(b);
					if (b.live) { b.live = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		// Methods by name, private and inherited ones included, with no parameter or one.
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
					foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				methods[(t, name)] = found = list.ToArray();
			}
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) zero ??= m;
				else if (arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
				else one ??= m;
			}
			return zero ?? one;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null) Invoke(b, m, null);
		}

		internal static int Deliver(GameObject g, string name, object arg)
		{
			int n = 0;
			foreach (Component c in g.comps.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, arg);
				if (m == null) continue;
				n++;
				Invoke(b, m, arg);
			}
			return n;
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object arg)
		{
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
		}

		internal static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			if (Time.timeD + 1e-5 < c.waitUntil || (c.waitFor != null && !c.waitFor.done)) return;
			c.waitUntil = 0;
			c.waitFor = null;
			try
			{
				while (!c.done)
				{
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext())
					{
						c.stack.Pop();
						if (c.stack.Count == 0) c.done = true;
						continue;
					}
					object cur = top.Current;
					if (cur is IEnumerator e) { c.stack.Push(e); continue; }
					if (cur is WaitForSeconds w) c.waitUntil = (Time.inFixed ? Time.fixedTimeD : Time.timeD) + w.seconds;
					else if (cur is Coroutine co)
					{
						if (co.done) continue;
						c.waitFor = co;
					}
					return;
				}
			}
			catch (Exception ex)
			{
				c.done = true;
				Debug.LogException(ex);
			}
		}

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = a.GetTypes(); }
				catch (ReflectionTypeLoadException ex) { all = ex.Types; }
				t = all.FirstOrDefault(x => x != null && x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
				if (t != null) break;
			}
			return types[name] = t;
		}
	}

	internal static partial class EngineHooks
	{
		static partial void FixedStep(float dt);   // called by core after the scripts' FixedUpdate of each fixed step (physics)
		static partial void Frame(float dt);       // called by core after the scripts' Update each frame (animations)
		static partial void ResetState();          // called by Engine.Reset (Input values, PlayerPrefs cache)

		internal static void CallFixedStep(float dt) => FixedStep(dt);
		internal static void CallFrame(float dt) => Frame(dt);
		internal static void CallResetState() => ResetState();
	}
}
