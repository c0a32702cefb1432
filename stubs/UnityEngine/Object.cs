// Stand-in for the Unity 4 engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Models engine objects as plain C# objects. A destroyed flag stands in for native death in ==
	/// and the bool conversion. A GameObject keeps its Transform first among its components, and a
	/// Transform stores local values and derives world ones through its parent chain. Lifecycle
	/// messages, coroutines and Invoke calls go through Engine's lists.
	/// </summary>
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get => this is Component c ? c.gameObject?.name : _name;
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object exists) => !Dead(exists);
		public static bool operator ==(Object x, Object y) => Dead(x) || Dead(y) ? Dead(x) && Dead(y) : ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";
		internal Object Copy() { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		// as in Unity, the object goes at the end of the frame
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, prefab, madeOnDemand;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			components.Add(new Transform { gameObject = this });
			if (!prefab) Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		internal bool activeInHierarchy => !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}

		public static GameObject Find(string name) => Engine.Find(name);
		public static GameObject FindWithTag(string tag)
		{
			var all = Engine.objects.Where(o => !o.destroyed && o.tag == tag).ToList();
			GameObject found = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
			// When nothing has the tag, this stub returns an object from Engine.Missing that
			// carries the tag, where Unity returns null.
			if (found == null) { found = Engine.Missing(tag, null); found.tag = tag; }
			return found;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			Component c = components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
			// A missing engine component is added and returned here, where Unity returns null.
			if (c == null && Engine.IsEngineComponent(type)) c = AddComponent(type);
			return c;
		}
		public Component GetComponent(string type) => components.FirstOrDefault(x => !x.destroyed && x.GetType().Name == type);
		internal T GetComponentInChildren<T>() where T : Component
		{
			foreach (Transform t in transform.Walk())
				if (t.gameObject.activeInHierarchy && t.gameObject.components.FirstOrDefault(x => !x.destroyed && x is T) is T c) return c;
			// If no child has the component and it is an engine type, it is added to this object,
			// where Unity returns null.
			return Engine.IsEngineComponent(typeof(T)) ? (T)AddComponent(typeof(T)) : null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className)
		{
			Type t = Engine.TypeByName(className);
			if (t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b) Engine.Added(b);
			return c;
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		// a message by name to the object's scripts (WebMediator calls WebViewCallBack on "Main Camera"); a coroutine method is started, as Unity does
		public void SendMessage(string methodName, object value)
		{
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				if ((Engine.Method(m.GetType(), methodName, 1) != null ? Engine.Send(m, methodName, value) : Engine.Send(m, methodName)) is IEnumerator routine)
					m.StartCoroutine(routine);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public AudioSource audio => gameObject.audio;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public Camera camera => gameObject.GetComponent<Camera>();
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform root => parentT == null ? this : parentT.root;
		internal IEnumerable<Transform> Walk() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk()));
		internal Vector3 LossyScale => parentT == null ? localScale : Mul(parentT.LossyScale, localScale);
		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * Mul(parentT.LossyScale, localPosition);
			set => localPosition = parentT == null ? value : Div(Inverse(parentT.rotation) * (value - parentT.position), parentT.LossyScale);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Inverse(parentT.rotation) * value;
		}
		// Unity 4 keeps the world position when the parent changes
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position, s = LossyScale;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Div(s, value.LossyScale);
				if (was != gameObject.activeInHierarchy) Engine.Activate(gameObject, !was);
			}
		}
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		// a child the scene does not hold is made at the lookup, as for GameObject.Find
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part) ?? Engine.Missing(part, t).transform;
			return t;
		}
		public Transform FindChild(string name) => Find(name);
	}

	public class Behaviour : Component
	{
		internal bool on = true, awake, ready, started;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (ready && gameObject.activeInHierarchy && this is MonoBehaviour m) Engine.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal decimal until;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		// Unity stops by name only the coroutines started by name, and by enumerator only that very enumerator
		public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.root == routine)) c.done = true; }
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invoked { owner = this, name = methodName, at = Engine.time + (decimal)time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invoked { owner = this, name = methodName, at = Engine.time + (decimal)time, repeat = (decimal)repeatRate });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
	}
}
