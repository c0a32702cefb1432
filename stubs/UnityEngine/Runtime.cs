// Stand-in for the Unity 4 engine (UnityEngine): Time, Application, Screen, Input, Debug, PlayerPrefs, Resources, WWW, the assets, the device and Android bridges.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => Engine.deltaTime;
		public static int frameCount => Engine.frameCount;
		public static float realtimeSinceStartup => (float)Engine.time;
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the game actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isWebPlayer => false;
		public static string loadedLevelName { get; internal set; } = "";
		// as in Unity 4, the level is loaded at the end of the frame
		public static void LoadLevel(string name) { Debug.Log("[engine] LoadLevel " + name); Engine.pendingLevel = name; }
		public static void Quit() { Debug.Log("[engine] Application.Quit"); Engine.QuitRequested = true; }
		/// <summary>
		/// Only logs the address in this stub; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[engine] OpenURL " + url);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, while Unity reports the real screen resolution.
		/// </summary>
		public static int width => 960;
		public static int height => 640;
	}

	public static class QualitySettings { public static int vSyncCount; }
	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Android phone";
		public static string operatingSystem => "Android OS 4.4.2 / API-19";
	}
	public static class Security
	{
		/// <summary>
		/// Answers true without contacting any server, unlike Unity, which fetches the socket
		/// policy and returns whether that succeeded.
		/// </summary>
		public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout) => true;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Log("[error] " + message);
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public enum KeyCode { Escape = 27, J = 106, P = 112, R = 114, S = 115 }
	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	// fed by the player: the mouse (y up, as Unity's), the one finger it stands for, and the keys
	public static class Input
	{
		static bool held, wasHeld, nextHeld;
		static Vector3 pos, nextPos;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		public static void SetMouse(float x, float y, bool pressed) { nextPos = new Vector3(x, y, 0); nextHeld = pressed; }
		public static void SetKey(KeyCode key, bool pressed) { if (pressed) nextKeys.Add(key); else nextKeys.Remove(key); }
		internal static void Reset() { held = wasHeld = nextHeld = false; pos = nextPos = Vector3.zero; keys.Clear(); lastKeys.Clear(); nextKeys.Clear(); }
		internal static void BeginFrame()
		{
			wasHeld = held; held = nextHeld; pos = nextPos;
			lastKeys.Clear(); lastKeys.UnionWith(keys); keys.Clear(); keys.UnionWith(nextKeys);
		}

		public static Vector3 mousePosition => pos;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
		public static int touchCount => held || wasHeld ? 1 : 0;
		public static Touch GetTouch(int index) => touches[index];
		public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { new Touch
		{
			position = pos,
			phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : TouchPhase.Stationary,
		} };
	}

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Road", "RoadCheck" };
		/// <summary>
		/// A name that is not defined is added as a new layer and its index returned in this stub,
		/// unlike Unity, which returns -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i < 0) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
	}

	// kept in a file (the player sets the path; tests give each player its own), written on every change as a phone keeps them
	public static class PlayerPrefs
	{
		public static string FilePath = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		internal static void Reset() => values = null;
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) => Set(key, "i:" + value);
		public static void SetString(string key, string value) => Set(key, "s:" + value);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		public static void Save()
		{
			if (values == null) return;
			File.WriteAllLines(FilePath, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
	}

	// Resources: text files under src/Assets/Resources, the player's declared assets, blank stand-ins for the art (a sliced sheet has the sprites the player declares), no sounds
	public static class Resources
	{
		public static string Folder;
		public static readonly Dictionary<string, Vector2> TextureSizes = new Dictionary<string, Vector2>();
		public static readonly Dictionary<string, int> Sheets = new Dictionary<string, int>();
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		internal static void Reset() => cache.Clear();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = (path, systemTypeInstance);
			if (!cache.TryGetValue(key, out var o)) cache[key] = o = Find(path, systemTypeInstance);
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(Sprite) || !Sheets.TryGetValue(path, out int count)) return new T[0];
			return Enumerable.Range(0, count).Select(i => (T)(Object)Sprite.Blank(Path.GetFileName(path) + "_" + i)).ToArray();
		}
		public static void UnloadUnusedAssets() { }

		static Object Find(string path, Type type)
		{
			Object declared = Engine.Assets?.Invoke(path, type);
			if (declared != null) return declared;
			string name = Path.GetFileName(path);
			string file = FileFor(path);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset { name = name, text = File.ReadAllText(file) };
			if (type == typeof(Sprite)) return Sprite.Blank(name);
			if (type == typeof(Texture2D) || type == typeof(Texture)) return Texture2D.Blank(name);
			if (type != typeof(Object)) return null;
			if (path.StartsWith("Audio/") || path.StartsWith("Sound/")) return null;
			if (path.StartsWith("Animation/Controllers/")) return new RuntimeAnimatorController { name = name };
			if (path == "GUISkin") return new GUISkin { name = name };
			// Any other path asked for as the base Object type gives a blank texture here, where
			// Unity's Resources.Load returns null for an asset that does not exist.
			return Texture2D.Blank(name);
		}

		static string FileFor(string path)
		{
			if (Folder == null)
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null && Folder == null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) Folder = Path.Combine(d.FullName, "src", "Assets", "Resources");
			string dir = Path.Combine(Folder ?? ".", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
		}
	}

	public class TextAsset : Object { public string text { get; internal set; } }
	public class AudioClip : Object { public float length => 0; }
	public class RuntimeAnimatorController : Object { }

	public class Texture : Object
	{
		internal int w, h;
		public int width => w;
		public int height => h;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		/// <summary>
		/// SetPixel and Apply do nothing in this stub, so no pixels are stored, unlike Unity.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		internal static Texture2D Blank(string name)
		{
			Vector2 s = Resources.TextureSizes.TryGetValue(name, out var v) ? v : new Vector2(100, 100);
			return new Texture2D((int)s.x, (int)s.y) { name = name };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect textureRect { get; private set; }
		/// <summary>
		/// Pivot and pixelsPerUnit are ignored here, unlike Unity, which keeps them on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, textureRect = rect, name = texture?.name };
		internal static Sprite Blank(string name)
		{
			var t = Texture2D.Blank(name);
			return new Sprite { texture = t, textureRect = new Rect(0, 0, t.width, t.height), name = name };
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// a download, answered in process through Host (the game's own hosts and the sign-in services); no other host is reachable,
	// as on a phone with no connection: empty text, a blank texture
	public class WWW
	{
		public static Func<string, string> Host;
		public string text { get; private set; }
		readonly string url;
		Texture2D tex;

		public WWW(string url)
		{
			this.url = url;
			text = Host?.Invoke(url) ?? "";
		}

		public Texture2D texture => tex ??= Texture2D.Blank(Path.GetFileName(url.Split('?')[0]));
	}

	// no Android device here: the bridges log their calls, hand them to Engine.Android (the player's stand-in device) and answer defaults
	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("[android] new " + className); }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("[android] " + className + "." + fieldName);
			return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(className + "." + fieldName) : default;
		}
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			Engine.Android?.Invoke(className, methodName, args);
		}
		/// <summary>
		/// Always returns the default of ReturnType, while Unity returns the Java method's result.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Call(methodName, args); return default; }
		public void CallStatic(string methodName, params object[] args) => Call(methodName, args);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
