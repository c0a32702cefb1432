// Stand-in for the Unity 4 engine (UnityEngine): the engine components (camera, audio, sprites, animator) and plain 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 3.2f;

		// the camera tagged MainCamera; a scene without one gets "Main Camera" made, as every scene of the game has it
		public static Camera main
		{
			get
			{
				var go = Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy) ?? GameObject.Find("Main Camera");
				go.tag = "MainCamera";
				return go.GetComponent<Camera>();
			}
		}

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;
		/// <summary>
		/// Works only for an orthographic, unrotated camera, unlike Unity's full projection. Each
		/// pixel away from the screen centre is 2·orthographicSize/Screen.height units, for example
		/// 0.01 for size 3.2 on a 640-pixel-high screen.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1, minDistance = 1;
		public bool loop;
		public int priority = 128;
		/// <summary>
		/// Stays true from Play until Stop or Pause even without loop, whereas Unity stops a clip
		/// that does not loop when it ends.
		/// </summary>
		public bool isPlaying => playing && clip != null;
		public void Play() => playing = true;
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		/// <summary>
		/// Plays nothing, whereas Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	// plain: the state is the last state played, or the one the last trigger leads to (the player declares the controllers' transitions;
	// without one the trigger names the state); the player may hook the states the game waits for (animation events)
	public class Animator : Behaviour
	{
		public static Action<Animator, string> StateEntered;
		public static Func<Animator, string, string> Transition;
		public RuntimeAnimatorController runtimeAnimatorController;
		public string State { get; private set; } = "";
		void Enter(string s) { State = s; StateEntered?.Invoke(this, s); }
		public void SetTrigger(string name) => Enter(Transition?.Invoke(this, name) ?? name);
		public void Play(string stateName) => Enter(stateName);
		public void StopPlayback() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = State };
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		/// <summary>
		/// Mass counts as 1: a force of (0, 50) over a 0.02 s frame adds 1 to velocity.y, whereas
		/// Unity also divides by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
		public void AddForceAtPosition(Vector2 force, Vector2 position) => AddForce(force);
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
					if (t.gameObject.components.FirstOrDefault(c => c is Rigidbody2D && !c.destroyed) is Rigidbody2D r) return r;
				return null;
			}
		}
		internal Vector2 Scale { get { Vector3 s = transform.LossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal abstract bool Contains(Vector2 p);
		// where along start→end the segment first meets the shape (0..1), or -1
		internal abstract float Hit(Vector2 a, Vector2 b);
		internal abstract Rect Bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size = Vector2.one;
		internal override Rect Bounds
		{
			get
			{
				Vector2 s = Scale, c = (Vector2)transform.position + new Vector2(center.x * s.x, center.y * s.y);
				return new Rect(c.x - size.x * s.x / 2, c.y - size.y * s.y / 2, size.x * s.x, size.y * s.y);
			}
		}
		internal override bool Contains(Vector2 p) { Rect r = Bounds; return p.x >= r.x && p.x <= r.xMax && p.y >= r.y && p.y <= r.yMax; }
		internal override float Hit(Vector2 a, Vector2 b)
		{
			Rect r = Bounds;
			float t0 = 0, t1 = 1;
			if (!Slab(a.x, b.x - a.x, r.x, r.xMax, ref t0, ref t1) || !Slab(a.y, b.y - a.y, r.y, r.yMax, ref t0, ref t1)) return -1;
			return t0;
		}
		static bool Slab(float p, float d, float min, float max, ref float t0, ref float t1)
		{
			if (d == 0) return p >= min && p <= max;
			float u = (min - p) / d, v = (max - p) / d;
			if (u > v) (u, v) = (v, u);
			t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
			return t0 <= t1;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal Vector2 WorldCentre => transform.position;
		internal float WorldRadius => radius * Math.Max(Scale.x, Scale.y);
		internal override Rect Bounds => new Rect(WorldCentre.x - WorldRadius, WorldCentre.y - WorldRadius, 2 * WorldRadius, 2 * WorldRadius);
		internal override bool Contains(Vector2 p) => (p - WorldCentre).magnitude <= WorldRadius;
		internal override float Hit(Vector2 a, Vector2 b)
		{
			if (Contains(a)) return 0;
			Vector2 d = b - a, f = a - WorldCentre;
			float A = d.x * d.x + d.y * d.y, B = 2 * (f.x * d.x + f.y * d.y), K = f.x * f.x + f.y * f.y - WorldRadius * WorldRadius, disc = B * B - 4 * A * K;
			if (A == 0 || disc < 0) return -1;
			float t = (-B - (float)Math.Sqrt(disc)) / (2 * A);
			return t >= 0 && t <= 1 ? t : -1;
		}
	}

	/// <summary>
	/// Only the collider is kept; Unity's hit also gives point, normal, distance and fraction.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	// plain 2D physics: gravity and velocity for bodies, a body lands on a solid collider below it (or a little into it, as when it grows), trigger-enter events, point and line casts
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset() => touching.Clear();
		static List<Collider2D> Colliders() => Engine.behaviours.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();

		internal static void Simulate(float dt)
		{
			var all = Colliders();
			foreach (var body in Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy).Select(o => o.components.FirstOrDefault(c => c is Rigidbody2D && !c.destroyed) as Rigidbody2D).Where(b => b != null && !b.isKinematic).ToList())
			{
				body.velocity += gravity * dt;
				Transform t = body.transform;
				t.position = t.position + (Vector3)(body.velocity * dt);
				if (body.velocity.y > 0) continue;
				foreach (var mine in all.Where(c => c.Body == body && !c.isTrigger))
					foreach (var ground in all.Where(c => c.Body == null && !c.isTrigger && Overlap(mine, c)))
					{
						Rect m = mine.Bounds, g = ground.Bounds;
						if (m.y - body.velocity.y * dt < g.yMax - 0.001f && g.yMax - m.y > 0.1f) continue;
						t.position = t.position + new Vector3(0, g.yMax - m.y, 0);
						body.velocity = new Vector2(body.velocity.x, 0);
					}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if ((!a.isTrigger && !b.isTrigger) || (a.Body == null && b.Body == null) || a.Body == b.Body || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and
					// OnTriggerExit2D.
					Enter(a, b);
					Enter(b, a);
				}
			touching = now;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			var targets = new List<GameObject> { self.gameObject };
			if (self.Body != null && self.Body.gameObject != self.gameObject) targets.Add(self.Body.gameObject);
			foreach (var go in targets)
				foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
					if (!m.destroyed && m.enabled) Engine.Send(m, "OnTriggerEnter2D", other);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb) return (ca.WorldCentre - cb.WorldCentre).magnitude <= ca.WorldRadius + cb.WorldRadius;
			if (a is CircleCollider2D c) return (Closest(b.Bounds, c.WorldCentre) - c.WorldCentre).magnitude <= c.WorldRadius;
			if (b is CircleCollider2D) return Overlap(b, a);
			Rect r = a.Bounds, s = b.Bounds;
			return !(r.x > s.xMax || s.x > r.xMax || r.y > s.yMax || s.y > r.yMax);
		}
		static Vector2 Closest(Rect r, Vector2 p) => new Vector2(Mathf.Clamp(p.x, r.x, r.xMax), Mathf.Clamp(p.y, r.y, r.yMax));

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			if (direction.magnitude == 0)
				return new RaycastHit2D { collider = Colliders().LastOrDefault(c => c.gameObject.layer != 2 && c.Contains(origin)) };
			// Reaches 10000 units, whereas Unity's default distance is unlimited.
			return Cast(origin, origin + direction / direction.magnitude * 10000, ~4);
		}
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => Cast(start, end, layerMask);

		static RaycastHit2D Cast(Vector2 a, Vector2 b, int mask)
		{
			Collider2D best = null;
			float bestT = 2;
			foreach (var c in Colliders())
			{
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Hit(a, b);
				if (t >= 0 && t < bestT) { bestT = t; best = c; }
			}
			return new RaycastHit2D { collider = best };
		}
	}
}
