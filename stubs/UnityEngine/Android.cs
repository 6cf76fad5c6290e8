// Stand-in for the Android device behind Unity's AndroidJavaClass/AndroidJavaObject bridge: the
// game's activity prints every ToNative command; BILLING is answered unpaid ("BILLING|error") to the
// object named GameManager on the next frame; the package manager answers as a device would
// (versionCode from ANDROID_VERSION_CODE, default 1).
using System;

namespace UnityEngine
{
	/// <summary>The device's purchase answer: unpaid, unless a test's own call sets it.</summary>
	public static class AndroidDevice
	{
		public static bool AnswerPaid;
		internal static void Reset() { AnswerPaid = false; }
	}

	public class AndroidJavaObject
	{
		internal readonly string kind;

		internal AndroidJavaObject(string kind) { this.kind = kind; }

		public void Call(string methodName, params object[] args)
		{
			if (kind == "activity" && methodName == "ToNative")
			{
				string command = (string)args[0], value = (string)args[1];
				Console.WriteLine("[device] ToNative " + command + " " + value);
				if (command == "BILLING")
					EngineHost.OnNextFrame(() => GameObject.Find("GameManager")?.SendMessage("FromNative", AndroidDevice.AnswerPaid ? "BILLING|" + value : "BILLING|error", SendMessageOptions.DontRequireReceiver));
				return;
			}
			Console.WriteLine("[device] " + kind + "." + methodName + " (no answer)");
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object result = null;
			if (kind == "activity" && methodName == "getPackageManager") result = new AndroidJavaObject("packageManager");
			else if (kind == "activity" && methodName == "getPackageName") result = "com.example.idol";
			else if (kind == "packageManager" && methodName == "getPackageInfo") result = new AndroidJavaObject("packageInfo");
			else Console.WriteLine("[device] " + kind + "." + methodName + " (no answer)");
			return (ReturnType)result;
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			if (kind == "packageInfo" && fieldName == "versionCode")
			{
				int.TryParse(Environment.GetEnvironmentVariable("ANDROID_VERSION_CODE"), out int code);
				return (FieldType)(object)(code > 0 ? code : 1);
			}
			return default(FieldType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (kind == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (FieldType)(object)new AndroidJavaObject("activity");
			return default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
