// Stand-in for the Unity 4 engine (UnityEngine): the engine's own loop, which the player drives: frames, messages by name, coroutines, invokes, destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		// the player sets these: the scene table, the assets it declares, the log
		public static Action<string> SceneBuilder;
		public static Func<string, Type, Object> Assets;
		/// <summary>
		/// Every frame lasts exactly this long, so deltaTime never varies and FixedUpdate runs once
		/// a frame; in Unity frames vary and FixedUpdate runs as often as its fixed step fits.
		/// </summary>
		public const float Step = 0.02f;
		public static Action<string> Log = Console.WriteLine;
		// the device behind the Android bridges: each call of a Java object's method (class, method, arguments)
		public static Action<string, string, object[]> Android;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoked> invokes = new List<Invoked>();
		// kept exact (decimal), so that waits of 0.1 s end on the frame they should
		internal static decimal time;
		internal static float deltaTime;
		internal static int frameCount;
		internal static string pendingLevel;
		static List<Behaviour> loadingAwake;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal class Invoked { public MonoBehaviour owner; public string name; public decimal at, repeat; }

		// every object, for the player's `scene` listing
		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);
		public static bool IsActive(GameObject go) => go.activeInHierarchy;
		public static bool MadeOnDemand(GameObject go) => go.madeOnDemand;
		public static string PathOf(GameObject go) => go.transform.parentT == null ? go.name : PathOf(go.transform.parentT.gameObject) + "/" + go.name;
		public static IEnumerable<Component> ComponentsOf(GameObject go) => go.components.Where(c => !c.destroyed);
		public static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabled;
		public static Vector2 Centre(Collider2D c) => c.Bounds.center;
		// an object kept out of the scene, to be cloned by Instantiate (what Resources holds as a prefab)
		public static GameObject Prefab(string name) => new GameObject(name, true);

		// back to a fresh engine (tests start several players in one process)
		public static void Reset()
		{
			foreach (var o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			time = 0; deltaTime = 0; frameCount = 0; pendingLevel = null; QuitRequested = false;
			Application.loadedLevelName = "";
			Random.rng = new System.Random(1);
			Input.Reset();
			GUI.Reset();
			Physics2D.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
		}

		public static void LoadScene(string name)
		{
			// what OnDestroy looks up while the scene goes is made again; it goes too
			for (int pass = 0; pass < 3; pass++)
				foreach (var go in objects.Where(o => !o.destroyed && o.transform.parentT == null && !o.keep).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			loadingAwake = new List<Behaviour>();
			try { SceneBuilder?.Invoke(name); }
			finally
			{
				var wake = loadingAwake;
				loadingAwake = null;
				foreach (var b in wake) if (!b.destroyed && b.gameObject.activeInHierarchy && !b.awake) Wake(b);
			}
		}

		// one frame, in Unity's order
		public static void Frame()
		{
			frameCount++;
			deltaTime = Step;
			time += (decimal)Step;
			Input.BeginFrame();
			var list = behaviours.OfType<MonoBehaviour>().ToList();
			foreach (var b in list)
				if (Live(b) && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (var b in list) if (Live(b) && b.started) Send(b, "FixedUpdate");
			Physics2D.Simulate(deltaTime);
			foreach (var b in list) if (Live(b) && b.started) Send(b, "Update");
			RunInvokes();
			RunCoroutines();
			// No LateUpdate is sent; in Unity it would come after Update and the coroutines.
			GUI.BeginFrame();
			foreach (var b in list)
				if (Live(b) && b.started && Method(b.GetType(), "OnGUI", 0) != null) { GUI.BeginCall(); Send(b, "OnGUI"); GUI.EndCall(); }
			GUI.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				var q = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in q) DestroyNow(o);
			}
			if (QuitRequested)
			{
				foreach (var b in behaviours.OfType<MonoBehaviour>().ToList()) if (b.awake) Send(b, "OnApplicationQuit");
				return;
			}
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static bool Live(Behaviour b) => !b.destroyed && b.awake && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Added(Behaviour b)
		{
			if (b.gameObject.prefab) return;
			behaviours.Add(b);
			if (loadingAwake != null) loadingAwake.Add(b);
			else if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			b.awake = true;
			if (b is MonoBehaviour m) Send(m, "Awake");
			b.ready = true;
			if (b is MonoBehaviour script && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(script, "OnEnable");
		}

		internal static void Activate(GameObject go, bool on)
		{
			foreach (var c in go.components.ToList())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (on) { if (!b.awake) Wake(b); else if (b.ready && b.enabled && b is MonoBehaviour m) Send(m, "OnEnable"); }
				else if (b.ready)
				{
					if (b.enabled && b is MonoBehaviour m) Send(m, "OnDisable");
					coroutines.ForEach(r => { if (r.owner == b) r.done = true; });
				}
			}
			foreach (var t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Activate(t.gameObject, on);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (var c in go.components.ToList()) DestroyComponent(c, active);
				go.destroyed = true;
				go.transform.parentT?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is Behaviour b && b.ready && b is MonoBehaviour m)
			{
				if (b.enabled && active) Send(m, "OnDisable");
				Send(m, "OnDestroy");
			}
			c.destroyed = true;
			if (c is Behaviour behaviour) behaviours.Remove(behaviour);
			coroutines.ForEach(r => { if (r.owner == c) r.done = true; });
			invokes.RemoveAll(i => i.owner == c);
		}

		// the most derived method of that name, whatever its access, as Unity finds messages
		internal static MethodInfo Method(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out var m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
			return methods[key] = m;
		}

		internal static object Send(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e) =>
			Log(e.GetType().FullName + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Select(l => l.TrimEnd()).TakeWhile(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_"))));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, name = name, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			c.frame = frameCount;
			c.wait = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.wait = yielded;
				if (yielded is WaitForSeconds w) c.until = time + (decimal)w.seconds;
				return;
			}
		}

		/// <summary>
		/// Every yield except WaitForSeconds, a Coroutine or an IEnumerator resumes on the next
		/// frame, WaitForEndOfFrame included; Unity resumes that one later in the same frame.
		/// </summary>
		static bool Ready(Coroutine c) => c.frame != frameCount && (c.wait switch
		{
			WaitForSeconds _ => time >= c.until,
			Coroutine other => other.done,
			_ => true,
		});

		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.owner.destroyed) c.done = true;
				if (!c.done && Ready(c)) Resume(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (!invokes.Contains(i) || time < i.at) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Send(i.owner, i.name);
			}
		}

		internal static bool IsEngineComponent(Type t) => t.Assembly == typeof(Engine).Assembly && !t.IsAbstract && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Component) && t != typeof(Behaviour);

		// a script class by name, as AddComponent(string) finds it in the loaded assemblies (the game's is Assembly-CSharp)
		internal static Type TypeByName(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			if (types.Count == 0)
				foreach (var a in (Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0]).Append(new AssemblyName("Assembly-CSharp")))
					try { Assembly.Load(a); } catch (Exception) { }
			t = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1)
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
				.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition);
			if (t != null) types[name] = t;
			return t;
		}

		// GameObject.Find: by name, or by path "A/B"; an active object first; what the scene does not hold is made at the lookup
		internal static GameObject Find(string name)
		{
			// This differs from Unity, which returns only active objects, and null when none
			// matches.
			string[] parts = name.TrimStart('/').Split('/');
			var found = objects.Where(o => !o.destroyed && Matches(o.transform, parts, parts.Length - 1, name.StartsWith("/"))).ToList();
			GameObject go = found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
			if (go != null) return go;
			Transform parent = parts.Length > 1 ? Find(string.Join("/", parts.Take(parts.Length - 1))).transform : null;
			return Missing(parts[parts.Length - 1], parent);
		}

		static bool Matches(Transform t, string[] parts, int i, bool rooted)
		{
			if (t == null || t.name != parts[i]) return false;
			if (i == 0) return !rooted || t.parentT == null;
			return Matches(t.parentT, parts, i - 1, rooted);
		}

		internal static GameObject Missing(string name, Transform parent)
		{
			var go = new GameObject(name) { madeOnDemand = true };
			if (parent != null) go.transform.parent = parent;
			return go;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject src))
			{
				var copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (var c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out var nv)) f.SetValue(c, nv);
			foreach (var b in map.Values.OfType<Behaviour>()) Added(b);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localPosition = src.transform.localPosition;
			if (!src.activeSelf) go.SetActive(false);
			foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = go;
				if (copy is Behaviour b) b.awake = b.ready = b.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children)
			{
				var childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentT = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}
	}
}
