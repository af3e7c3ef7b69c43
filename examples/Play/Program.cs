// The start: does the engine's part for the game's scripts (scenes built in code, the frame loop, typed input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	static void Main(string[] args)
	{
		// The server root is the first command-line argument, else the SCORE_SERVER environment
		// variable, else the built-in local default; ?: binds looser than ??, so the environment
		// fallback only applies when there are no arguments.
		string server = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_SERVER") ?? "http://localhost:8080/";
		// The build: the engine's platform name (WindowsWebPlayer for the web player build).
		Application.platform = Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? "Android");
		// Scene builders are registered by name before any level is loaded, so "Splash" and the
		// later scenes resolve to the code that builds them.
		Scenes.Register();
		// Reading Instance creates the DataStorage object on first use, so the server root is in
		// place before any scene script sends a request.
		DataStorage.Instance.serverRoot = server;
		Engine.LoadLevel("Splash");
		// A few frames are run so the splash scene's scripts have started before the first command
		// is read.
		Engine.RunFrames(5);
		string line;
		// Commands are read until input ends; each one is echoed before it runs so the output
		// shows which command produced what follows.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped, which also guarantees Run gets at
			// least one word.
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A bad command (a missing word, an unparsable number, a throwing script) only
				// prints its message and the loop goes on; when the exception wraps another, the
				// inner message is the one shown.
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// Parsing uses the invariant culture, so "0.5" reads the same whatever the machine's locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static IEnumerable<GameObject> Active() => Engine.AllObjects.Where(g => g.activeInHierarchy);

	internal static void Run(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so runs of
		// spaces never produce empty words.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Rest joins the words from position i on, so names and texts may contain spaces: "type
		// message Hello there" gives Rest(2) = "Hello there".
		string Rest(int i) => string.Join(" ", w.Skip(i));
		// Commands that change state fall through to a single Engine.Frame() at the end; wait,
		// show and unknown commands return early and add no frame.
		switch (w[0])
		{
			case "tap": Tap(w[1], w.Length > 2 ? Rest(2) : null); break;
			case "panel": UIPanelManager.instance.BringIn(Rest(1)); break;
			case "tilt": Input.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
			case "axis": Input.SetAxis(w[1], F(w[2])); break;
			case "touch": Input.SetTouchCount(int.Parse(w[1])); break;
			case "type": TypeText(w[1], Rest(2)); break;
			case "pick":
				if (UIScrollList.Open == null) Console.WriteLine("No list is open");
				else UIScrollList.Open.PickItem(int.Parse(w[1]));
				break;
			case "alert":
				if (EtceteraAndroid.shownAlert == null) Console.WriteLine("No alert is shown");
				else EtceteraAndroidManager.alertButtonClicked(w.Length > 1 ? Rest(1) : EtceteraAndroid.shownAlert[2]);
				break;
			// wait advances the engine by that many seconds itself, so no extra frame follows.
			case "wait": Engine.RunSeconds(F(w[1])); return;
			case "show": Show(); return;
			default: Console.WriteLine("Unknown command: " + w[0]); return;
		}
		// One frame after each state-changing command lets the scripts react before the next
		// command is read.
		Engine.Frame();
	}

	// A button press: the UI library's buttons send their message to the object of a target script.
	static void Tap(string method, string arg)
	{
		// A button of the scene set to that method is pressed, unless it is hidden or disabled.
		UIButton button = Engine.AllObjects.SelectMany(g => g.GetComponents<UIButton>()).FirstOrDefault(b => b.methodToInvoke == method && b.scriptWithMethodToInvoke != null);
		// The button search covers inactive objects too, so a hidden or disabled button is
		// reported rather than falling through to the script search below.
		if (button != null)
		{
			if (!button.gameObject.activeInHierarchy || !button.controlIsEnabled)
				Console.WriteLine("Button " + button.name + " is " + (button.gameObject.activeInHierarchy ? "disabled" : "hidden") + ": nothing happens");
			else
				button.scriptWithMethodToInvoke.gameObject.SendMessage(method);
			return;
		}
		// Fallback order: scripts on and under active panels come first, then scripts on any
		// active object, so a method on a shown panel wins over a method of the same name
		// elsewhere.
		IEnumerable<MonoBehaviour> panels = Active().Where(g => g.GetComponent<UIPanel>() != null).SelectMany(p => p.GetComponentsInChildren<MonoBehaviour>());
		foreach (MonoBehaviour mb in panels.Concat(Active().SelectMany(g => g.GetComponents<MonoBehaviour>())))
		{
			if (!mb.enabled)
				continue;
			MethodInfo m = null;
			// Any includes DeclaredOnly, so the loop walks from the script's own type up to
			// MonoBehaviour and stops at the first type declaring a method of that name with at
			// most one parameter.
			for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(Any).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null)
				continue;
			// A string parameter gets the text as given; any other type is converted with the
			// invariant culture, e.g. "3" becomes 3 for an int parameter, and a failed conversion
			// throws to Main.
			ParameterInfo[] ps = m.GetParameters();
			// An argument given to a method with no parameter is dropped, and a method with a
			// parameter called without an argument gets the plain message.
			if (arg == null || ps.Length == 0)
				mb.gameObject.SendMessage(method);
			else
				mb.gameObject.SendMessage(method, ps[0].ParameterType == typeof(string) ? arg : Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture));
			// Only the first matching script receives the message.
			return;
		}
		Console.WriteLine("Nothing to tap: " + method);
	}

	// Fills the shown text field named so (its object's name, or the script field holding it).
	static void TypeText(string field, string text)
	{
		// A text field is looked up first by its object's name among active objects.
		UITextField f = Active().Select(g => g.GetComponent<UITextField>()).FirstOrDefault(t => t != null && t.gameObject.name == field);
		foreach (MonoBehaviour mb in Active().SelectMany(g => g.GetComponents<MonoBehaviour>()))
		{
			if (f != null)
				break;
			// If the name didn't match an object, it is tried as a field of each active script; a
			// field of another type yields null through "as" and the search goes on. Without
			// DeclaredOnly, inherited public fields are found, but private fields of base types
			// are not.
			f = mb.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(mb) as UITextField;
		}
		if (f == null)
			Console.WriteLine("No text field " + field);
		else
			f.Text = text;
	}

	// The shown panels and the texts on screen (active, not hidden by their renderer or faded out, not empty).
	static void Show()
	{
		// Panel() deactivates every panel, so the active ones listed here are exactly those
		// brought in.
		string panels = string.Join(", ", Active().Where(g => g.GetComponent<UIPanel>() != null).Select(g => g.name));
		Console.WriteLine("[" + Application.loadedLevelName + "] panels: " + panels);
		foreach (GameObject g in Active())
		{
			Renderer r = g.GetComponent<Renderer>();
			// Objects with a disabled renderer, or a material whose alpha is below 0.01, count as
			// not on screen; objects without any renderer are still listed.
			if (r != null && (!r.enabled || r.sharedMaterial.color.a < 0.01f))
				continue;
			UIButton button = g.GetComponent<UIButton>();
			string mark = button != null && !button.controlIsEnabled ? " (disabled)" : "";
			// Texts come from every SpriteText on the object plus its GUIText, if any; empty ones
			// are skipped below.
			List<string> texts = g.GetComponents<SpriteText>().Select(t => t.Text).ToList();
			GUIText gt = g.GetComponent<GUIText>();
			if (gt != null)
				texts.Add(gt.text);
			foreach (string t in texts.Where(t => !string.IsNullOrEmpty(t)))
				Console.WriteLine("  " + (g.transform.parent != null ? g.transform.parent.name + "/" : "") + g.name + ": " + t + mark);
		}
	}
}
