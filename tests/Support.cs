using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test: its own PlayerPrefs folder and language, and a server stand-in on a free port.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer.Server server;
	readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest(string language = "Korean", bool maintenance = false)
	{
		Environment.SetEnvironmentVariable("UNITY_DATA", data);
		Environment.SetEnvironmentVariable("UNITY_LANGUAGE", language);
		server = new GameServer.Server(0, maintenance);
		server.Start();
		Environment.SetEnvironmentVariable("WWW_REDIRECT", server.BaseUrl);
		EngineHost.Reset();
		Player.RegisterScenes();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		server.Dispose();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}

	protected static void Settle() { EngineHost.RunUntilSettled(); }

	protected static GameObject At(string path) { return EngineHost.FindPath(path); }

	protected static string Label(string path) { return At(path).GetComponent<UILabel>().text; }

	/// <summary>What a button does: its message to the target, with the button as sender.</summary>
	protected static void Send(string target, string message, string sender = null)
	{
		At(target).SendMessage(message, sender == null ? null : At(sender), SendMessageOptions.RequireReceiver);
		Settle();
	}

	protected static bool Logged(string text) { return EngineHost.Log.Any(l => l.Contains(text)); }

	protected static void LoadTitle()
	{
		EngineHost.LoadSceneNow("Title");
		Settle();
	}
}
