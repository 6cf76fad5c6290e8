// Stand-in for Unity's PlayerPrefs: string values kept in one file in the UNITY_DATA folder
// (default ~/.unity-player-data), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only strings are kept here; Unity's PlayerPrefs also has int and float values, HasKey,
	/// DeleteKey and Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("UNITY_DATA");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-player-data");
				return Path.Combine(dir, "playerprefs.json");
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}
	}
}
