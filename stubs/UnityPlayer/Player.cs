// Stand-in for the Unity player: starts the stand-in game server on its file beside the prefs, builds the scenes from its table (the objects and scripts Unity's scenes held),
// runs frames, plays the device's native dialogs and turns commands (wait, frames, click, drag, tap, key [held seconds], dialog, screen, scene, open, quit) into input and printouts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
	public class Player
	{
		// the run scene (Game and GameNever hold the same objects)
		static readonly string[] Run =
		{
			"Main Camera#MainCamera@0,0,-10: Camera AudioSource GameCamera", "DeadUI",
			"Player1: Rigidbody2D AudioSource", "Player1/player: Animator BoxCollider2D SpriteRenderer AudioSource CatAction", "Player1/player/groundCheck@0,-0.6",
			"Player1Circle: CircleCollider2D",
			"Player2: Rigidbody2D AudioSource", "Player2/player: Animator BoxCollider2D SpriteRenderer AudioSource CatAction",
			"Player2Circle: CircleCollider2D",
			"pet: Animator CircleCollider2D Rigidbody2D PetAction",
			"gainObject: GainManager", "createItem: CreateItemManager", "fire: FireManager", "bar: HPManager",
			"Heaven: HeavenManager", "HeavenEffect: HeavenEffectManager", "Rank: RankFriend",
			"Heaven/ball_1", "Heaven/ball_1/ball: -SpriteRenderer", "Heaven/ball_2", "Heaven/ball_2/ball: -SpriteRenderer", "Heaven/ball_3", "Heaven/ball_3/ball: -SpriteRenderer",
			"Heaven/ball_4", "Heaven/ball_4/ball: -SpriteRenderer", "Heaven/ball_5", "Heaven/ball_5/ball: -SpriteRenderer", "Heaven/ball_6", "Heaven/ball_6/ball: -SpriteRenderer", "Heaven/ball_7", "Heaven/ball_7/ball: -SpriteRenderer",
			"bg_far: BgFarManager", "bg_mid: BgMidManager", "bg_near: BgNearManager",
			"Boss: Animator", "Boss/boss#boss: SpriteRenderer BossAction",
			"Pause@4.2,2.7: SpriteRenderer BoxCollider2D", "Jump@-3.8,-2.5: SpriteRenderer BoxCollider2D", "Slide@3.8,-2.5: SpriteRenderer BoxCollider2D",
			// the touch target that a clue's GainUnit holds over it while it runs, parked off screen otherwise
			"Clue@-5,-10,10: BoxCollider2D~",
			// the bar under the cat that holds it up over holes while it cannot be hurt
			"Road_Player1%Road@0,-3.5*12,1: BoxCollider2D",
		};
		// per scene, one object a line: "path[#tag][%layer][@x,y[,z]][*scale x,y]: components and scripts by class name" (-Name: added disabled, Name~: a trigger collider)
		static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
		{
			["Login"] = new[] { "Main Camera#MainCamera@0,0,-10: Camera AudioSource SocialLogin", "MusicManager: AudioSource MusicManager" },
			["UI"] = new[] { "Main Camera#MainCamera@0,0,-10: Camera AudioSource GameView", "MyCardSDK: MyCard_SDK_Plugin" },
			["Egg"] = new[]
			{
				"Main Camera#MainCamera@0,0,-10: Camera AudioSource EggUI",
				"Egg_Effect: Animator AudioSource EggGet",
				"PetAll#pet", "PetAll/Pet#petget: Animator SpriteRenderer", "PetAll/light#petlight: SpriteRenderer",
				"PetAll/ok_btn@0,-2.2: BoxCollider2D",
				"blue_diamond_10_btn@-2.4,-1.2: BoxCollider2D", "blue_diamond_20_btn@2.4,-1.2: BoxCollider2D", "back@-4,2.4: BoxCollider2D",
			},
			["GameLoad"] = new[] { "Main Camera#MainCamera@0,0,-10: Camera AudioSource LoadGame" },
			["Game"] = Run, ["GameNever"] = Run,
			["GameReport"] = new[]
			{
				"Main Camera#MainCamera@0,0,-10: Camera AudioSource ReportUI",
				"Report", "Report/btn_ok@2.5,-2.2: BoxCollider2D", "Report/btn_rank_ok@2.5,-2.2: BoxCollider2D",
			},
		};
		// the prefabs of Resources/
		static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
		{
			["unit_bgfar"] = "SpriteRenderer BgFar", ["unit_bgmid"] = "SpriteRenderer BgMid", ["unit_bgnear"] = "SpriteRenderer BgNear",
		};
		// the animator controllers' transitions: per controller (its name without the cat or pet number and skin), the state each trigger leads to
		static readonly Dictionary<string, Dictionary<string, string>> States = new Dictionary<string, Dictionary<string, string>>
		{
			["cat"] = new Dictionary<string, string>
			{
				["Run"] = "cat_run", ["Fly_Run"] = "cat_run", ["Jump"] = "cat_jump_01", ["Slide"] = "cat_slide", ["Hurt"] = "cat_hurt", ["Fly"] = "cat_fly",
				["Rocket"] = "cat_rocket", ["Die"] = "cat_die", ["hole_die"] = "cat_die", ["Slide_Die"] = "cat_slide_die", ["Pass"] = "cat_pass", ["Hole_Save"] = "cat_hole_save",
			},
			["pet"] = new Dictionary<string, string> { ["Run"] = "pet_run", ["Fly"] = "pet_fly", ["Rocket"] = "pet_rocket", ["Die"] = "pet_die" },
		};
		// the animation events of the scenes' clips: the clip an object's animator plays when it enters a state, seconds after the clip starts
		static readonly Dictionary<(string, string), (float delay, string message)[]> Events = new Dictionary<(string, string), (float, string)[]>
		{
			[("Egg_Effect", "Show")] = new[] { (1f, "showPet") },
			// the cat's slide clip (half a second, as CatAction spaces its slide sound) ends by checking whether the slide is let go
			[("player", "cat_slide")] = new[] { (0.5f, "checkSlideUp"), (0.5f, "checkSlideTouch") },
		};
		// the size of the art a view draws its buttons on (GUI.BeginGroup over the image); other art is a 100x100 placeholder
		static readonly Dictionary<string, Vector2> ArtSizes = new Dictionary<string, Vector2>
		{
			["select_bg2"] = new Vector2(480, 544), ["play_board_L"] = new Vector2(960, 640), ["gift_bg2"] = new Vector2(636, 440), ["friend_bg"] = new Vector2(912, 556), ["gift_bg"] = new Vector2(760, 520),
			["setting_bg"] = new Vector2(960, 640), ["roleroom_bg4"] = new Vector2(356, 400), ["petroom_bg1"] = new Vector2(356, 400),
			["store_bg1"] = new Vector2(900, 560), ["equip_bg"] = new Vector2(480, 540), ["shop_bg"] = new Vector2(490, 540), ["store_free_bg"] = new Vector2(520, 500),
		};

		// the sliced sprite sheets of Resources/ and their sprite counts (LoadAll finds no sprites under any other name)
		static readonly Dictionary<string, int> Sheets = new Dictionary<string, int>
		{
			["obtain/tool"] = 14, ["obtain/obtain_small"] = 6, ["game/play_info_hpbar3"] = 1, ["game/play_info_num"] = 10, ["game/play_info_num_1"] = 10,
			["report/play_report_num"] = 10, ["report/play_report_num_2"] = 10, ["report/play_report_num_3"] = 10,
		};
		// the scence folders' sheets, the sprites of each as "far mid near road ob" (scenceN_far_bg, _mid_bg, _near_bg, _road_1 and _road_2, _ob_1 to _ob_3; 0: no such art):
		// a background for each place its stages give it (StageData's scence*Vector and day/night flags), a road and obstacle for each scene of the run
		static readonly Dictionary<int, string> ScenceSheets = new Dictionary<int, string>
		{
			[1] = "3 1 1 1 1", [2] = "1 0 0 1 1", [3] = "3 3 0 3 1", [4] = "5 5 0 5 5", [5] = "1 1 1 1 1", [6] = "1 1 1 1 1", [7] = "2 2 1 1 1", [8] = "0 1 0 1 0", [9] = "1 1 0 1 1",
			[10] = "1 1 1 1 1", [11] = "1 8 0 1 1", [16] = "1 1 1 1 1", [17] = "3 1 1 1 1", [18] = "2 1 1 1 1", [19] = "1 1 1 1 1", [20] = "1 1 1 1 1", [21] = "0 0 1 1 1",
		};

		readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		readonly List<(float at, GameObject target, string message, string value)> pending = new List<(float, GameObject, string, string)>();
		public readonly List<string> Log = new List<string>();
		public bool Quit => Engine.QuitRequested;
		// how the user answers the device's native dialogs: "yes" or "no" (command `dialog yes|no`)
		public string DialogAnswer = "yes";

		public Player(string prefsFile = null, bool echo = false)
		{
			Engine.Reset();
			PlayerPrefs.FilePath = prefsFile ?? "PlayerPrefs.txt";
			Engine.Log = line => { Log.Add(line); if (echo) Console.WriteLine(line); };
			Engine.SceneBuilder = Build;
			Engine.Assets = Asset;
			foreach (var art in ArtSizes) Resources.TextureSizes[art.Key] = art.Value;
			foreach (var sheet in Sheets) Resources.Sheets[sheet.Key] = sheet.Value;
			foreach (var scence in ScenceSheets)
			{
				int[] n = scence.Value.Split(' ').Select(int.Parse).ToArray();
				foreach (var (part, i) in new[] { ("far_bg", 0), ("mid_bg", 1), ("near_bg", 2), ("road_1", 3), ("road_2", 3), ("ob_1", 4), ("ob_2", 4), ("ob_3", 4) })
					if (n[i] > 0) Resources.Sheets["scence" + scence.Key + "/scence" + scence.Key + "_" + part] = n[i];
			}
			// the project's 2D physics setting: the run's jumps (9 and 11 up) land in about half a second
			Physics2D.gravity = new Vector2(0, -30);
			Animator.Transition = (anim, trigger) =>
				anim.runtimeAnimatorController != null && States.TryGetValue(new string(anim.runtimeAnimatorController.name.TakeWhile(char.IsLetter).ToArray()), out var states)
				&& states.TryGetValue(trigger, out var state) ? state : trigger;
			Animator.StateEntered = (anim, state) =>
			{
				if (Events.TryGetValue((anim.gameObject.name, state), out var events))
					foreach (var e in events) pending.Add((Time.time + e.delay, anim.gameObject, e.message, null));
			};
			Engine.Android = Device;
			// the server keeps its file beside the prefs, and runs on the player's clock: the real time at the start plus the simulated time
			GameServer.CatTripServer.Install(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "CatTripServer.json"));
			DateTime started = DateTime.Now;
			GameServer.CatTripServer.Clock = () => started.AddSeconds(Time.time);
			GameServer.CatTripServer.IsPaid = GoogleIAB.isPaid;
			WWW.Host = GameServer.CatTripServer.HandleHttp;
			Engine.LoadScene("Login");
		}

		void Build(string scene)
		{
			pending.Clear();
			if (!Scenes.TryGetValue(scene, out var lines)) { Debug.LogError("[player] no scene " + scene); return; }
			var made = new Dictionary<string, GameObject>();
			var scripts = new List<Component>();
			foreach (string line in lines)
			{
				string[] head = line.Split(':');
				string path = head[0];
				// the part after the mark, cut off the path
				string Cut(char mark) { int i = path.IndexOf(mark); if (i < 0) return null; string part = path.Substring(i + 1); path = path.Substring(0, i); return part; }
				float[] scale = Cut('*')?.Split(',').Select(Num).ToArray(), at = Cut('@')?.Split(',').Select(Num).ToArray();
				string layer = Cut('%'), tag = Cut('#');
				string parent = path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : null;
				var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				if (parent != null) go.transform.parent = made[parent].transform;
				go.transform.position = at == null ? Vector3.zero : new Vector3(at[0], at[1], at.Length > 2 ? at[2] : 0);
				go.transform.localScale = scale == null ? Vector3.one : new Vector3(scale[0], scale[1], 1);
				if (layer != null) go.layer = LayerMask.NameToLayer(layer);
				if (tag != null) go.tag = tag;
				made[path] = go;
				if (head.Length > 1) scripts.AddRange(Attach(go, head[1]).OfType<MonoBehaviour>());
			}
			foreach (var c in scripts) Wire(c, made);
		}

		static IEnumerable<Component> Attach(GameObject go, string components) =>
			components.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => Enable(go.AddComponent(n.Trim('-', '~')), n[0] != '-', n.EndsWith('~'))).ToList();

		static Component Enable(Component c, bool on, bool trigger)
		{
			if (trigger) ((Collider2D)c).isTrigger = true;
			if (c is Renderer r) r.enabled = on;
			else if (c is Behaviour b) b.enabled = on;
			return c;
		}

		// the inspector fields the scene would have set: a texture of the field's name, the scene's object of the field's name
		static void Wire(Component c, Dictionary<string, GameObject> scene)
		{
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
				if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, Resources.Load(f.Name, typeof(Texture2D)));
				else if (f.FieldType == typeof(GameObject) && scene.TryGetValue(f.Name, out var go)) f.SetValue(c, go);
		}

		Object Asset(string path, Type type)
		{
			if (!Prefabs.TryGetValue(path, out string components)) return null;
			if (!prefabs.TryGetValue(path, out var go) || !go)
			{
				prefabs[path] = go = Engine.Prefab(path);
				Attach(go, components);
			}
			return go;
		}

		// SystemObserver's alert dialog {object, title, message, yes, no}: the user's answer comes back as ClickYES or ClickNO on that object
		void Device(string javaClass, string method, object[] args)
		{
			if (method != "callAlertDialog") return;
			bool yes = DialogAnswer == "yes";
			Debug.Log("[device] " + args[1] + " " + args[2] + " → " + args[yes ? 3 : 4]);
			pending.Add((Time.time, GameObject.Find((string)args[0]), yes ? "ClickYES" : "ClickNO", yes ? "1" : "0"));
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Quit; i++)
			{
				Engine.Frame();
				foreach (var p in pending.Where(p => Time.time >= p.at).ToList())
				{
					pending.Remove(p);
					if (p.target) p.target.SendMessage(p.message, p.value);
				}
			}
		}

		// press on one frame, let go on the next (x, y on the 960x640 screen, y down as GUI counts)
		public void Click(float x, float y)
		{
			Input.SetMouse(x, UnityEngine.Screen.height - y, true);
			Frames(1);
			Input.SetMouse(x, UnityEngine.Screen.height - y, false);
			Frames(1);
		}

		// press at the first point, move to the second over a few frames, let go there
		public void Drag(float x1, float y1, float x2, float y2)
		{
			const int steps = 10;
			for (int i = 0; i <= steps; i++)
			{
				Input.SetMouse(x1 + (x2 - x1) * i / steps, UnityEngine.Screen.height - (y1 + (y2 - y1) * i / steps), true);
				Frames(1);
			}
			Input.SetMouse(x2, UnityEngine.Screen.height - y2, false);
			Frames(1);
		}

		// what the last frame drew: the GUI, then the sprite of each active sprite renderer that shows on the screen, at its object's position (as the GUI counts)
		public string Screen => string.Concat(Engine.Drawn.Select(d => d + "\n")) + string.Concat(Sprites().Select(s => s + "\n"));

		static IEnumerable<string> Sprites()
		{
			foreach (var go in Engine.Objects.Where(Engine.IsActive))
				foreach (var r in Engine.ComponentsOf(go).OfType<SpriteRenderer>().Where(r => r.enabled && r.sprite != null))
				{
					// the sprite's half size in world units, at 100 pixels a unit
					Vector3 p = go.transform.position, half = new Vector3(r.sprite.textureRect.width, r.sprite.textureRect.height, 0) / 200f;
					Vector3 low = Camera.main.WorldToScreenPoint(p - half), high = Camera.main.WorldToScreenPoint(p + half), at = Camera.main.WorldToScreenPoint(p);
					if (high.x >= 0 && low.x <= UnityEngine.Screen.width && high.y >= 0 && low.y <= UnityEngine.Screen.height)
						yield return string.Format(CultureInfo.InvariantCulture, "sprite \"{0}\" ({1:0.#}, {2:0.#}) {3}", r.sprite.name, at.x, UnityEngine.Screen.height - at.y, Engine.PathOf(go));
				}
		}

		public string Scene
		{
			get
			{
				var sb = new StringBuilder("scene " + Application.loadedLevelName + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s\n");
				foreach (var go in Engine.Objects.Where(o => o.transform.parent == null)) Describe(sb, go, 1);
				return sb.ToString();
			}
		}

		static void Describe(StringBuilder sb, GameObject go, int depth)
		{
			var parts = Engine.ComponentsOf(go).Where(c => !(c is Transform))
				.Select(c => c.GetType().Name + (c is Animator a ? (a.runtimeAnimatorController != null ? " " + a.runtimeAnimatorController.name : "") + (a.State != "" ? " " + a.State : "") : "") + (Engine.IsEnabled(c) ? "" : " (off)"));
			sb.Append(new string(' ', depth * 2)).Append(go.name).Append(Engine.IsActive(go) ? "" : " (inactive)").Append(Engine.MadeOnDemand(go) ? " (made at lookup)" : "");
			if (go.tag != "Untagged") sb.Append(" #" + go.tag);
			if (parts.Any()) sb.Append(": ").Append(string.Join(", ", parts));
			sb.Append('\n');
			foreach (var child in Engine.Objects.Where(o => o.transform.parent == go.transform)) Describe(sb, child, depth + 1);
		}

		public string Do(string command)
		{
			try { return Command(command); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return "bad command: " + command + "\n"; }
		}

		string Command(string command)
		{
			string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			string arg = string.Join(" ", w.Skip(1));
			switch (w[0])
			{
				case "wait": Frames((int)Math.Round(Num(w[1]) / Engine.Step)); return "";
				case "frames": Frames(int.Parse(w[1])); return "";
				case "click": Click(Num(w[1]), Num(w[2])); return "";
				case "drag": Drag(Num(w[1]), Num(w[2]), Num(w[3]), Num(w[4])); return "";
				case "tap": return Tap(arg);
				case "key":
					if (!Enum.TryParse(w[1], true, out KeyCode key)) return "no key " + w[1] + "\n";
					Input.SetKey(key, true); Frames(w.Length > 2 ? Math.Max(1, (int)Math.Round(Num(w[2]) / Engine.Step)) : 1); Input.SetKey(key, false); Frames(1);
					return "";
				case "dialog": DialogAnswer = arg; return "";
				case "screen": return Screen;
				case "scene": return Scene;
				case "open":
					// open NAME [field=value ...]: adds (or enables) the script NAME on the Main Camera, its public fields set as in the inspector
					var cam = GameObject.Find("Main Camera");
					var view = cam.GetComponent(w[1]) as Behaviour;
					if (view != null) view.enabled = true;
					else if ((view = cam.AddComponent(w[1]) as Behaviour) == null) return "no script " + w[1] + "\n";
					foreach (string[] setting in w.Skip(2).Select(s => s.Split('=', 2)))
					{
						var field = view.GetType().GetField(setting[0], BindingFlags.Public | BindingFlags.Instance);
						if (field == null) return "no field " + setting[0] + " in " + w[1] + "\n";
						field.SetValue(view, Convert.ChangeType(setting[1], field.FieldType, CultureInfo.InvariantCulture));
					}
					return "";
				case "quit": Application.Quit(); Frames(1); return "";
				default: return "unknown command: " + command + "\n";
			}
		}

		static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		// the last drawn image, button or label named so; else the collider object of that name, through the camera
		string Tap(string name)
		{
			var d = Engine.Drawn.LastOrDefault(x => x.Name == name);
			if (d != null) { Click(d.Rect.center.x, d.Rect.center.y); return ""; }
			var col = Engine.Objects.Where(o => Engine.IsActive(o) && (o.name == name || Engine.PathOf(o) == name))
				.SelectMany(o => Engine.ComponentsOf(o).OfType<Collider2D>()).FirstOrDefault(c => c.enabled);
			if (col == null) return "nothing named " + name + " to tap\n";
			Vector3 p = Camera.main.WorldToScreenPoint(Engine.Centre(col));
			Click(p.x, UnityEngine.Screen.height - p.y);
			return "";
		}
	}
}
