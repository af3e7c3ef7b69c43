using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, a fresh LevelModel and plug-in state, and PlayerPrefs in a
/// folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		typeof(LevelModel).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Google.analytics.hits.Clear();
		EtceteraAndroid.shownAlert = null;
		EtceteraAndroid.shownProgress = null;
		FacebookAndroid.logout();
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}

/// <summary>
/// A test that plays the game as examples/Play does: its scenes, loaded from "Splash", driven by
/// the same typed commands.
/// </summary>
public abstract class PlayTest : GameTest
{
	protected PlayTest()
	{
		Scenes.Register();
		Engine.LoadLevel("Splash");
		Engine.RunFrames(5);
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Run(c);
	}
}
