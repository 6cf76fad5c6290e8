// The start: does the Unity player's part for this game, no more. It registers the scenes (Title with
// IntroScene, Game with GameScene, each with a Main Camera), loads Title, runs frames and takes typed
// commands on standard input: send, type, key, wait, show, quit (see README). send does only what a button
// does: OnClick to the object itself, or the sender to a handler that takes a GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

static class Player
{
	static readonly List<(Component label, string path, string text)> changes = new List<(Component, string, string)>();
	static int logShown;

	static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.InputEncoding = Encoding.UTF8;
		RegisterScenes();
		EngineHost.FrameEnded += NoteLabels;
		EngineHost.LoadSceneNow("Title");
		Settle();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			if (line == "quit") break;
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
			Settle();
		}
		EngineHost.SendApplicationQuit();
	}

	/// <summary>Scene roots are placeholders carrying the scene's script, beside a Main Camera.</summary>
	public static void RegisterScenes()
	{
		EngineHost.RegisterScene("Title", () => BuildScene("Title", typeof(IntroScene)));
		EngineHost.RegisterScene("Game", () => BuildScene("Game", typeof(GameScene)));
	}

	static void BuildScene(string name, Type script)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		EngineHost.NewPlaceholder(name, null).AddComponent(script);
	}

	internal static void Run(string line)
	{
		string command = line.Split(' ')[0];
		string rest = line.Substring(command.Length).Trim();
		switch (command)
		{
		case "send":
			GameObject target = Object(ref rest, true);
			string message = Word(ref rest);
			GameObject sender = rest.Length > 0 ? Object(ref rest, true) : target;
			if (message == "OnClick")
				target.SendMessage(message, SendMessageOptions.RequireReceiver);
			else if (TakesObject(target, message))
				target.SendMessage(message, sender, SendMessageOptions.RequireReceiver);
			else
				throw new ArgumentException("a button sends OnClick, or its object to a handler that takes a GameObject; " + message + " is neither");
			break;
		case "type":
			Object(ref rest, true).GetComponent<UIInput>().value = rest;
			break;
		case "key":
			EngineHost.PressKey(Enum.Parse<KeyCode>(rest));
			break;
		case "wait":
			EngineHost.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "show":
			foreach (GameObject root in EngineHost.Roots())
				foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
					Console.WriteLine(EngineHost.PathOf(label.gameObject) + " : " + label.text);
			break;
		default:
			Console.WriteLine("! unknown command: " + command);
			break;
		}
	}

	static bool TakesObject(GameObject target, string message)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			for (Type t = script.GetType(); t != null; t = t.BaseType)
				if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Any(m => m.Name == message && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(GameObject) })))
					return true;
		return false;
	}

	static string Word(ref string rest)
	{
		int space = rest.IndexOf(' ');
		string word = space < 0 ? rest : rest.Substring(0, space);
		rest = space < 0 ? string.Empty : rest.Substring(space + 1).Trim();
		return word;
	}

	/// <summary>A path starts with a root's name (which may hold spaces, as "Main Camera" does).</summary>
	static GameObject Object(ref string rest, bool required)
	{
		string text = rest;
		string root = EngineHost.Roots().Select(r => r.name).Where(n => text == n || text.StartsWith(n + "/") || text.StartsWith(n + " "))
			.OrderByDescending(n => n.Length).FirstOrDefault();
		string path = root ?? string.Empty;
		rest = rest.Substring(path.Length);
		path += Word(ref rest);
		GameObject go = EngineHost.FindPath(path);
		if (go == null && required) throw new ArgumentException("no object at " + path);
		return go;
	}

	static void NoteLabels()
	{
		foreach (Component c in EngineHost.ChangedLabels)
			if (c && c.gameObject.activeInHierarchy) changes.Add((c, EngineHost.PathOf(c.gameObject), ((UILabel)c).text));
		EngineHost.ChangedLabels.Clear();
	}

	static void Settle()
	{
		EngineHost.RunUntilSettled();
		while (logShown < EngineHost.Log.Count) Console.WriteLine("log: " + EngineHost.Log[logShown++]);
		foreach (var change in changes.GroupBy(c => c.label).Select(g => g.Last()))
			Console.WriteLine("label " + change.path + " = " + change.text);
		changes.Clear();
		if (EngineHost.QuitRequested) Console.WriteLine("[quit]");
	}
}
