// Stand-in for the Unity player itself (not Unity API): the scene's objects, the component
// lifecycle, messages by name, cloning, placeholders for unwritten scenes and prefabs, and the frame
// loop that runs Start/Update/coroutines/Invoke/LateUpdate and the registered systems (tweens, ads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> scripts = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly List<(Action tick, Func<bool> busy, Action reset)> systems = new List<(Action, Func<bool>, Action)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static readonly List<WWW> pendingWww = new List<WWW>();
		static string sceneToLoad;
		static AsyncOperation sceneOperation;

		/// <summary>Debug.Log lines, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>UILabels whose text changed since the consumer last cleared the list.</summary>
		public static readonly List<Component> ChangedLabels = new List<Component>();
		/// <summary>Raised at the end of every frame, before destroyed objects go.</summary>
		public static event Action FrameEnded;
		public static bool QuitRequested { get; internal set; }
		public static string ActiveScene { get; private set; } = string.Empty;

		public static void AddSystem(Action tick, Func<bool> busy, Action reset) { systems.Add((tick, busy, reset)); }

		public static void LabelChanged(Component label) { if (!ChangedLabels.Contains(label)) ChangedLabels.Add(label); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		internal static void OnNextFrame(Action action) { nextFrame.Add(action); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		public static GameObject[] Roots() { return objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray(); }

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform p = go.transform.parent; p != null; p = p.parent)
				if (!p.gameObject.holder) path = p.gameObject.name + "/" + path;
			return path;
		}

		/// <summary>The object at a path that starts with a root's name, as Transform.Find walks it (placeholders make what is
		/// missing), except that where siblings share a name an active one is taken first (a closed popup may linger inactive).</summary>
		public static GameObject FindPath(string path)
		{
			foreach (GameObject root in Roots().OrderBy(r => r.activeSelf ? 0 : 1))
			{
				if (path == root.name) return root;
				if (!path.StartsWith(root.name + "/")) continue;
				Transform t = root.transform;
				foreach (string part in path.Substring(root.name.Length + 1).Split('/'))
				{
					if (part.Length == 0 || t == null) continue;
					Transform next = t.Visible().Where(c => c.gameObject.name == part && !c.gameObject.destroyed)
						.OrderBy(c => c.gameObject.activeSelf ? 0 : 1).FirstOrDefault();
					t = next ?? t.Find(part);
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject d in Subtree(c.gameObject)) yield return d;
		}

		// ---- components and lifecycle ----

		internal static bool CanMake(GameObject go, Type type)
		{
			return go.placeholder && !go.destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform);
		}

		internal static GameObject NewPlaceholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, true, parent != null && parent.gameObject.isAsset);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponents<Component>().All(c => !req.m_Type0.IsInstanceOfType(c))) AddComponent(go, req.m_Type0, lifecycle);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(go);
			go.components.Add(c);
			if (c is MonoBehaviour) scripts.Add(c);
			EmptyStrings(c);
			if (go.placeholder) FillPlaceholderFields(c);
			if (lifecycle) ActivateCheck(c);
			return c;
		}

		// Unity's serializer never leaves a serialized string null: a new component's are empty.
		static void EmptyStrings(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					if (f.FieldType == typeof(string) && IsSerialized(f) && f.GetValue(c) == null) f.SetValue(c, string.Empty);
		}

		static bool IsScreenScript(Type t) { return t.Name.EndsWith("Page") || t.Name.EndsWith("Scene"); }

		static bool IsFillable(Type t)
		{
			return (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract && !IsScreenScript(t);
		}

		static Object MakeFor(Type t, string name, GameObject owner)
		{
			if (t == typeof(Sprite)) return new Sprite(name);
			GameObject holder = NewPlaceholder(name, owner.transform);
			holder.holder = true;
			GameObject child = NewPlaceholder(name, holder.transform);
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.transform;
			return child.GetComponent(t);
		}

		// A component added to a placeholder gets a placeholder child for each still-null public field
		// of a GameObject, Transform or component type, and 8 elements for arrays of those or of Sprite,
		// numbered from 1 as the prefabs name them (TabBtn[0] is "TabBtn1"). Each sits in a holder of its
		// own, so hiding a field's parent hides only that part; paths and Find look through holders.
		static void FillPlaceholderFields(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.DeclaringType.Namespace == "UnityEngine" || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (IsFillable(t))
					f.SetValue(c, MakeFor(t, f.Name, c.gameObject));
				else if (t.IsArray && (IsFillable(t.GetElementType()) || t.GetElementType() == typeof(Sprite)))
				{
					Array a = Array.CreateInstance(t.GetElementType(), 8);
					for (int i = 0; i < a.Length; i++) a.SetValue(MakeFor(t.GetElementType(), f.Name + (i + 1), c.gameObject), i);
					f.SetValue(c, a);
				}
			}
		}

		internal static void RefreshActivation(GameObject go)
		{
			foreach (GameObject g in Subtree(go).ToArray())
				foreach (Component c in g.components.ToArray())
				{
					ActivateCheck(c);
					if (!g.activeInHierarchy && c is MonoBehaviour) routines.RemoveAll(r => r.owner == c);
				}
		}

		internal static void ActivateCheck(Component c)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return;
			if (c.gameObject.activeInHierarchy && !c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			bool on = !c.destroyed && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled;
			if (on && !c.isOn)
			{
				c.isOn = true;
				if (!c.started) c.startPending = true;
				Call(c, "OnEnable", null);
			}
			else if (!on && c.isOn)
			{
				c.isOn = false;
				Call(c, "OnDisable", null);
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
			methodCache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a method by name as Unity's messages do; exceptions are logged, as the player does.</summary>
		internal static object Call(Component target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1)
			{
				if (value == null ? ps[0].ParameterType.IsValueType : !ps[0].ParameterType.IsInstanceOfType(value))
				{
					Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the argument does not match " + ps[0].ParameterType.Name);
					return null;
				}
				args = new[] { value };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static bool SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed || FindMethod(c.GetType(), name) == null) continue;
				received = true;
				Call(c, name, value);
			}
			return received;
		}

		// ---- finding ----

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, bool immediate)
		{
			if (obj == null) return;
			if (immediate) DestroyNow(obj);
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).ToArray().Reverse())
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
					g.destroyed = true;
				}
				go.transform.parent?.children.Remove(go.transform);
				objects.RemoveAll(o => o.destroyed);
			}
			else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.isOn) { c.isOn = false; Call(c, "OnDisable", null); }
			if (c.awoken) Call(c, "OnDestroy", null);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			scripts.Remove(c);
			routines.RemoveAll(r => r.owner == c);
			invocations.RemoveAll(i => i.owner == c);
		}

		// ---- cloning ----

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Anything that is neither a GameObject nor a Component comes back as the same
			// instance, not a copy, whereas Unity's Instantiate copies any Object, assets
			// included.
			if (src == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopySerialized(c, (Component)pair.Value, map);
			RefreshActivation(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.placeholder, false);
			go.m_Active = src.m_Active;
			go.holder = src.holder;
			go.tag = src.tag;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(go);
				go.components.Add(n);
				if (n is MonoBehaviour) scripts.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.gameObject.destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			// Arrays of arrays and lists of lists count as serialized here, and every struct does
			// below, while Unity's serializer skips nested collections and structs lacking
			// [Serializable] (its own built-in structs aside), so a clone here copies such fields
			// where Unity's leaves them as a new instance has them.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
		{
			// Fields declared in UnityEngine types are never copied, so a cloned Camera or
			// AudioSource keeps its defaults and every cloned Behaviour starts enabled, where
			// Unity's Instantiate copies built-in settings and the enabled flag.
			for (Type t = from.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
		}

		static object CopyValue(object v, Type t, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || t.IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map), i);
				return copy;
			}
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in list) copy.Add(CopyValue(e, t.GetGenericArguments()[0], map));
				return copy;
			}
			object n = Activator.CreateInstance(t, true);
			CopySerialized(v, n, map);
			return n;
		}

		// ---- coroutines and Invoke ----

		sealed class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public Coroutine handle;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public double resumeAt;
			public int frame;
		}

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, method = method, handle = new Coroutine() };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				r.frame = Time.frameCount;
				if (y is WaitForSeconds w) r.resumeAt = Time.timeAsDouble + w.seconds;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		static bool Ready(Routine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.timeAsDouble >= r.resumeAt - 1e-6;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				case Coroutine c: return c.done;
				default: return Time.frameCount > r.frame;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && r.method == method).ToArray())
			{
				r.handle.done = true;
				routines.Remove(r);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = Time.timeAsDouble + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && i.method == method);
		}

		// ---- scenes ----

		internal static void RequestScene(string name) { sceneToLoad = name; }

		internal static AsyncOperation RequestSceneAsync(string name)
		{
			sceneOperation = new AsyncOperation { sceneName = name };
			return sceneOperation;
		}

		/// <summary>Unloads every object not kept with DontDestroyOnLoad and builds the registered scene.</summary>
		public static void LoadSceneNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in Roots())
				if (!root.dontDestroyOnLoad) DestroyNow(root);
			ActiveScene = name;
			build();
		}

		// ---- frames ----

		/// <summary>Runs one frame of 1/60 s, as the Unity player's loop does.</summary>
		public static void Frame()
		{
			Time.Advance();
			keysDown.Clear();
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			foreach (WWW w in pendingWww.ToArray()) w.Poll();
			pendingWww.RemoveAll(w => w.isDone);
			Action[] queued = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in queued) a();

			foreach (Component c in scripts.ToArray())
				if (c.startPending && c.isOn && !c.destroyed)
				{
					c.startPending = false;
					c.started = true;
					Call(c, "Start", null);
				}
			RunScripts("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Ready(r)) Step(r);
			}
			foreach (Invocation i in invocations.ToArray())
			{
				if (Time.timeAsDouble < i.at - 1e-6 || !invocations.Remove(i)) continue;
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
			foreach (var s in systems.ToArray()) s.tick?.Invoke();
			RunScripts("LateUpdate");

			FrameEnded?.Invoke();
			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			// An async load finishes at the end of the frame it is asked for (or of the first
			// frame after allowSceneActivation turns true), with progress going straight to 0.9,
			// where Unity loads over later frames with progress rising as it goes.
			if (sceneOperation != null)
			{
				sceneOperation.progress = 0.9f;
				if (sceneOperation.allowSceneActivation)
				{
					sceneToLoad = sceneOperation.sceneName;
					sceneOperation.progress = 1f;
					sceneOperation.isDone = true;
					sceneOperation = null;
				}
			}
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadSceneNow(name);
			}
		}

		static void RunScripts(string message)
		{
			foreach (Component c in scripts.ToArray())
				if (c.isOn && c.started && !c.destroyed) Call(c, message, null);
		}

		/// <summary>True while a request, scene load, timer, coroutine or registered system still has work to finish.</summary>
		public static bool Busy()
		{
			bool timeRuns = Time.timeScale > 0;
			return pendingWww.Count > 0 || nextFrame.Count > 0 || sceneToLoad != null || sceneOperation != null
				|| scripts.Any(c => c.startPending && c.isOn)
				|| routines.Any(r => !(r.wait is WaitForSeconds) || timeRuns)
				|| (timeRuns && invocations.Count > 0)
				|| systems.Any(s => s.busy != null && s.busy());
		}

		/// <summary>Runs frames until nothing is busy, at most maxSeconds of game time; a pending request is waited for before each frame.</summary>
		public static void RunUntilSettled(float maxSeconds = 5f)
		{
			double end = Time.unscaledTimeAsDouble + maxSeconds;
			do
			{
				WWW.WaitAll(pendingWww);
				Frame();
			} while (Busy() && !QuitRequested && Time.unscaledTimeAsDouble < end);
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			double end = Time.unscaledTimeAsDouble + seconds;
			while (Time.unscaledTimeAsDouble < end - 1e-6 && !QuitRequested)
			{
				WWW.WaitAll(pendingWww);
				Frame();
			}
		}

		/// <summary>Sends OnApplicationQuit to every script, as the player does when it ends.</summary>
		public static void SendApplicationQuit()
		{
			foreach (Component c in scripts.ToArray()) Call(c, "OnApplicationQuit", null);
		}

		/// <summary>Drops every object, timer, request and setting: a fresh player (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			scripts.Clear();
			destroyQueue.Clear();
			routines.Clear();
			invocations.Clear();
			nextFrame.Clear();
			pendingWww.Clear();
			keysDown.Clear();
			keysNext.Clear();
			Log.Clear();
			ChangedLabels.Clear();
			scenes.Clear();
			sceneToLoad = null;
			sceneOperation = null;
			ActiveScene = string.Empty;
			QuitRequested = false;
			Time.ResetClock();
			Resources.ClearCache();
			PlayerPrefs.Reload();
			AndroidDevice.Reset();
			foreach (var s in systems) s.reset?.Invoke();
		}
	}
}
