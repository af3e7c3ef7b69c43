// Stand-in for the engine (UnityEngine): renderers, materials, textures, camera, GUI elements and immediate GUI — plain holders, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			renderQueue = source.renderQueue;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
		}

		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	// The renderer's material: `material` first makes it the owner's own copy, as the engine does (so copies made by Instantiate split off).
	internal struct OwnMaterial
	{
		Material m;
		object owner;

		internal Material Get(object by)
		{
			if (m == null || !ReferenceEquals(owner, by))
			{
				m = m == null ? new Material() : new Material(m) { name = m.name + " (Instance)" };
				owner = by;
			}
			return m;
		}

		internal void Set(object by, Material value) { m = value; owner = by; }
		internal Material Shared { get => m ??= new Material(); set { m = value; owner = null; } }
	}

	public class Renderer : Component
	{
		OwnMaterial mat;

		public bool enabled = true;
		public Material material { get => mat.Get(this); set => mat.Set(this, value); }
		public Material sharedMaterial { get => mat.Shared; set => mat.Shared = value; }
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		OwnMaterial mat;

		public string text = "";
		public Font font;
		public Vector2 pixelOffset;
		public Material material { get => mat.Get(this); set => mat.Set(this, value); }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
	}

	public class GUIStyle { }

	public class GUIContent { }

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		// The texts of the buttons laid out, for the host to read; the host clears it.
		public static readonly List<string> buttons = new List<string>();
		static Vector2 scrollOffset;

		// Pressed by a mouse-down on it and released over it, as a control of its own.
		public static bool Button(Rect position, string text)
		{
			buttons.Add(text);
			int id = GUIUtility.GetControlID(0, FocusType.Passive);
			bool over = position.Contains(Event.current.mousePosition - scrollOffset);
			switch (Event.current.GetTypeForControl(id))
			{
				case EventType.MouseDown:
					if (over) GUIUtility.hotControl = id;
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl != id) break;
					GUIUtility.hotControl = 0;
					return over;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image) { }

		// The view's contents are placed at its corner, moved by the scroll position.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			scrollOffset = new Vector2(position.x, position.y) - scrollPosition;
			return scrollPosition;
		}

		public static void EndScrollView() { scrollOffset = Vector2.zero; }
	}

	public enum FocusType { Passive }

	public static class GUIUtility
	{
		static int lastId;
		static Event lastEvent;
		public static int hotControl;

		// The controls are numbered afresh for each GUI event.
		public static int GetControlID(int hint, FocusType focus)
		{
			if (Event.current != lastEvent) { lastEvent = Event.current; lastId = 0; }
			return ++lastId;
		}

		internal static void Reset() { lastId = 0; lastEvent = null; hotControl = 0; }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, Layout = 8, Ignore = 11 }

	// The host sets Event.current to feed a GUI event.
	public class Event
	{
		public static Event current = new Event();

		public EventType type = EventType.Layout;
		public Vector2 mousePosition;

		// Mouse events belong to the hot control while there is one.
		public EventType GetTypeForControl(int controlID)
		{
			bool mouse = type == EventType.MouseDown || type == EventType.MouseUp;
			return mouse && GUIUtility.hotControl != 0 && GUIUtility.hotControl != controlID ? EventType.Ignore : type;
		}
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
