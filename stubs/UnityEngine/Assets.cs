// Stand-in for Unity's assets and Resources.Load: files under Resources/ load for real (TextAsset);
// a missing image or sound is a blank placeholder named after its path, a missing prefab a blank prefab.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Sprite : Object
	{
		internal Sprite(string name) { this.name = name; }
		public Rect rect { get { return new Rect(0, 0, 2, 2); } }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
		public float length { get { return 0f; } }
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv" };

		internal static void ClearCache() { cache.Clear(); }

		static string FileFor(string path)
		{
			foreach (string root in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(root, "Resources", path + ext);
					if (File.Exists(file)) return file;
				}
			return null;
		}

		public static Object Load(string path) { return Load(path, null); }

		// The dialog and page prefabs are popups, as the real ones are: a UIPanel (its depth given as a clone comes
		// to life) and a UIPopup. The toast and chat bubble fade and destroy themselves and have neither.
		static GameObject BlankPrefab(string path)
		{
			GameObject prefab = new GameObject(Path.GetFileName(path), true, true);
			if (!path.StartsWith("Prefabs/") || prefab.name == "toast" || prefab.name == "chat") return prefab;
			prefab.AddComponent<UIPanel>().depth = 0;
			prefab.AddComponent<UIPopup>();
			return prefab;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance;
			if (cache.TryGetValue(key, out Object found)) return found;
			string file = FileFor(path);
			Object asset;
			if (file != null && (systemTypeInstance == null || systemTypeInstance == typeof(TextAsset)))
				asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			else if (systemTypeInstance == typeof(TextAsset))
				asset = null;
			else if (systemTypeInstance == typeof(Sprite) || (systemTypeInstance == null && path.StartsWith("Image/")))
				asset = new Sprite(path);
			else if (systemTypeInstance == typeof(AudioClip) || (systemTypeInstance == null && path.StartsWith("Sounds/")))
				asset = new AudioClip(path);
			else
				asset = BlankPrefab(path);
			cache[key] = asset;
			return asset;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		double startedAt;
		bool playing;

		public AudioClip clip;
		public bool mute;
		public bool loop;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.unscaledTime < startedAt + clip.length); }
		}

		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		// Where the camera's position lies on the screen, and the pixels a world unit spans: the two
		// mappings below use these alike, so each is the other's inverse.
		Vector3 ScreenCenter { get { return new Vector3(Screen.width * (rect.x + rect.width / 2), Screen.height * (rect.y + rect.height / 2), 0); } }
		float PixelsPerUnit { get { return Screen.height * rect.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(ScreenCenter.x + d.x * PixelsPerUnit, ScreenCenter.y + d.y * PixelsPerUnit, d.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(transform.position + (new Vector3(p.x, p.y, 0) - ScreenCenter) / PixelsPerUnit, Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	/// <summary>2D physics: a ray along z meets an enabled BoxCollider2D (Unity's default size 1x1, scaled
	/// with its object) lying in the plane of its object; the nearest within the distance is hit.</summary>
	public static class Physics2D
	{
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = distance;
			foreach (BoxCollider2D c in (BoxCollider2D[])Object.FindObjectsOfType(typeof(BoxCollider2D)))
			{
				Vector3 at = c.transform.position, size = c.transform.lossyScale;
				float along = (at.z - ray.origin.z) / ray.direction.z;
				if (along < 0 || along > nearest) continue;
				Vector3 p = ray.origin + ray.direction * along;
				if (Math.Abs(p.x - at.x) > Math.Abs(size.x) / 2 || Math.Abs(p.y - at.y) > Math.Abs(size.y) / 2) continue;
				hit.collider = c;
				nearest = along;
			}
			return hit;
		}
	}
}
