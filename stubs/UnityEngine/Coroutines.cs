// Stand-in for Unity's yield instructions and scene loading (UnityEngine.SceneManagement): scenes are
// the ones the Player registers; a load happens at the end of the frame, as in Unity.
namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	/// <summary>An asynchronous scene load: progress stops at 0.9 while allowSceneActivation is false.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.RequestSceneAsync(sceneName); }
	}
}
