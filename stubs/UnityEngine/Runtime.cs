// Stand-in for Unity's runtime services: Time (a fixed 1/60 s frame clock), Application, Screen,
// Input, SystemInfo and Debug. Settings come from the environment (UNITY_LANGUAGE).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public const double FrameLength = 1.0 / 60;
		static double m_Time, m_Unscaled, m_Delta;

		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		public static float time { get { return (float)m_Time; } }
		internal static double timeAsDouble { get { return m_Time; } }
		internal static double unscaledTimeAsDouble { get { return m_Unscaled; } }
		public static float unscaledTime { get { return (float)m_Unscaled; } }
		public static float deltaTime { get { return (float)m_Delta; } }
		public static float unscaledDeltaTime { get { return (float)FrameLength; } }
		/// <summary>
		/// Unity gives wall-clock seconds here; this stub returns the unscaled frame clock, which
		/// moves only when Advance runs.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)m_Unscaled; } }

		internal static void Advance()
		{
			frameCount++;
			m_Delta = FrameLength * timeScale;
			m_Time += m_Delta;
			m_Unscaled += FrameLength;
		}

		internal static void ResetClock()
		{
			m_Time = m_Unscaled = m_Delta = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Fixed to local network; Unity reports the device's current connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>UNITY_LANGUAGE (a SystemLanguage name), else the machine's culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				if (Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out SystemLanguage set)) return set;
				CultureInfo culture = CultureInfo.CurrentUICulture;
				if (culture.TwoLetterISOLanguageName == "zh")
					return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				string english = culture.Parent == null || culture.Parent.Equals(CultureInfo.InvariantCulture) ? culture.EnglishName : culture.Parent.EnglishName;
				return Enum.TryParse(english.Split(' ')[0], out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
			}
		}

		/// <summary>Ends the player (the Player program stops after this frame).</summary>
		public static void Quit() { EngineHost.QuitRequested = true; }

		/// <summary>
		/// Unity opens the URL in a browser; this stub only prints it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 720 by 1280; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public sealed class SystemInfo
	{
		/// <summary>A fixed id for this machine and user, as a device has.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public sealed class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages are stored in EngineHost.Log rather than written to Unity's console.
		/// </summary>
		public static void Log(object message) { EngineHost.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Log("Exception: " + e); }
	}
}
