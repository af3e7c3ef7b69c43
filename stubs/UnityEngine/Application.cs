// Stand-in for the engine (UnityEngine): Application (platform, paths, level loading, URLs).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataDir;
		/// <summary>
		/// A plain field set by the host, defaulting to Android. In Unity this property is
		/// read-only and reports the running platform.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isWebPlayer => platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer;
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
		public static string loadedLevelName { get; internal set; } = "";
		// Stand-in only: every URL opened and script evaluated, in order.
		public static readonly List<string> openedURLs = new List<string>();

		public static string persistentDataPath
		{
			get
			{
				string d = dataDir ?? Path.Combine(Path.GetTempPath(), "GameStandIn");
				Directory.CreateDirectory(d);
				return d;
			}
			set => dataDir = value;
		}

		public static void LoadLevel(string name) => Engine.LoadLevel(name);

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("OpenURL: " + url);
			openedURLs.Add(url);
		}

		public static void ExternalEval(string script)
		{
			System.Console.WriteLine("ExternalEval: " + script);
			openedURLs.Add(script);
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			loadedLevelName = "";
			openedURLs.Clear();
			dataDir = null;
		}
	}
}
