using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

	static string scoreServer;

	// The high-score server stand-in (stubs/ScoreServer), started once in this process on a free loopback port; gives its root URL.
	protected static string ScoreServer()
	{
		if (scoreServer == null)
		{
			int port = FreePort();
			MethodInfo main = Assembly.Load("ScoreServer").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true }.Start();
			for (int i = 0; i < 100; i++)
			{
				try { new TcpClient("127.0.0.1", port).Dispose(); break; }
				catch (SocketException) { Thread.Sleep(50); }
			}
			scoreServer = "http://127.0.0.1:" + port + "/";
		}
		return scoreServer;
	}

	// A loopback port nothing listens on.
	protected static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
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
