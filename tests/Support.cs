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

	/// <summary>Texts of the toasts shown so far, in order (a toast is gone again once the frames have settled).</summary>
	protected static string[] Toasts()
	{
		return EngineHost.ChangedLabels.OfType<UILabel>().Where(l => l.transform.parent?.parent?.gameObject.name == "toast").Select(l => l.text).ToArray();
	}

	protected static void LoadTitle()
	{
		EngineHost.LoadSceneNow("Title");
		Settle();
	}

	/// <summary>A first start through the title screen: the user id comes after 10 s, then team name, manager name and the welcome dialog's Yes; it ends in scene Game with the first-run news.</summary>
	protected static void FirstStart(string team = "별빛", string me = "김대표")
	{
		LoadTitle();
		EngineHost.Run(10);
		Send("Title", "PlayClick");
		At("Title/InputDialog/Child/input").GetComponent<UIInput>().value = team;
		Send("Title", "teamMakeClick");
		At("Title/InputDialog/Child/input").GetComponent<UIInput>().value = me;
		Send("Title", "nameMakeClick");
		Send("Main Camera/Dialog/yesButton", "OnClick");
	}

	/// <summary>The app started again: a fresh player on the same saved data and server.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		Player.RegisterScenes();
	}

	/// <summary>A returning user's start: after a first start, the app again and Play (applogin); ends in scene Game.</summary>
	protected GameServer.User EnterGame()
	{
		FirstStart();
		Restart();
		LoadTitle();
		Send("Title", "PlayClick");
		Assert.Equal("Game", EngineHost.ActiveScene);
		lock (server.State) return server.State.Find(GameManager.Instance.UserID);
	}

	protected GameScene Scene { get { return At("Game").GetComponent<GameScene>(); } }
}
