// Stand-in for the CatTrip zone of the SmartFoxServer 2X game server: it keeps its users in a file, reads its tables from data.json and answers the client in process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace GameServer
{
	// The zone's state, its connections and the helpers the commands share. A command is a method
	// `static ISFSObject <cmd>(UserRecord p, ISFSObject req)` in any part of this class (Login.cs, Run.cs, Cats.cs, Store.cs, Gifts.cs, Friends.cs);
	// it answers with what it returns, or not at all when it returns null.
	public static partial class CatTripServer
	{
		// data.json as loaded; a test may change it (for example Data["Notice"]["isShutdownNews"] = "1").
		public static JsonObject Data { get; private set; }
		// Every user: those who logged in and the other players of the data file.
		public static List<UserRecord> Users { get; } = new List<UserRecord>();
		// The server's clock; the game's days and the energy refill follow it.
		public static Func<DateTime> Clock = () => DateTime.Now;

		static readonly Dictionary<string, Func<UserRecord, ISFSObject, ISFSObject>> commands = typeof(CatTripServer)
			.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
			.Where(m => m.ReturnType == typeof(ISFSObject) && m.GetParameters().Select(a => a.ParameterType).SequenceEqual(new[] { typeof(UserRecord), typeof(ISFSObject) }))
			.ToDictionary(m => m.Name, m => m.CreateDelegate<Func<UserRecord, ISFSObject, ISFSObject>>());
		static readonly List<Session> sessions = new List<Session>();
		static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();   // sign-in token → account "SocialType:SocialID"
		static List<Room> rooms;
		static Random rng;
		// The draws (eggs, gift draw, box prizes, layouts) start from a new seed at each start, or from this one when set (a test may fix it).
		public static int? Seed;
		static int lastSession, lastUser, lastGuest, lastLog;
		static int lastOrder;   // kept over a fresh start: the store keeps its orders, so an order number is never given twice
		// The server's database: its users and all they own, the sign-ins it issued, its counters, the open runs and the orders.
		static string file;
		static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		class Database
		{
			public List<UserRecord> Users;
			public Dictionary<string, string> Tokens;
			public int LastUser, LastGuest, LastLog, LastOrder;
		}

		// Starts the server on its database file, as a restarted server: the tables from the data file, and what the file keeps
		// (with no file yet, a new server's: no users but the data file's players, no sign-ins); the clients still connected lose
		// their connection.
		public static void Install(string database)
		{
			DropConnections("unknown");
			file = database;
			Data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
			rng = Seed.HasValue ? new Random(Seed.Value) : new Random();
			rooms = Data["Server"]["Rooms"].AsArray().Select((n, i) => new Room(i + 1, (string)n)).ToList();
			SmartFox.Server = new Zone();
			Users.Clear();
			tokens.Clear();
			lastSession = 0;
			Database kept = File.Exists(file) ? JsonSerializer.Deserialize<Database>(File.ReadAllText(file), fileOptions) : null;
			if (kept == null) {
				lastUser = lastGuest = lastLog = 0;
				foreach (JsonNode bot in List("Players")) Users.Add(NewBot(bot));
				return;
			}
			Users.AddRange(kept.Users);
			foreach (KeyValuePair<string, string> t in kept.Tokens) tokens[t.Key] = t.Value;
			(lastUser, lastGuest, lastLog, lastOrder) = (kept.LastUser, kept.LastGuest, kept.LastLog, kept.LastOrder);
		}

		static void Save()
		{
			Database kept = new Database { Users = Users, Tokens = tokens, LastUser = lastUser, LastGuest = lastGuest, LastLog = lastLog, LastOrder = lastOrder };
			File.WriteAllText(file, JsonSerializer.Serialize(kept, fileOptions));
		}

		public static UserRecord FindUser(string userID)
		{
			return Users.Find(p => p.UserID == userID);
		}

		// Drops every client, as the server does when it stops or kicks ("idle", "kick", "unknown"...): each gets CONNECTION_LOST.
		public static void DropConnections(string reason)
		{
			foreach (Session s in sessions.ToArray()) s.Lost(reason);
		}

		class Zone : IServer
		{
			public IConnection Connect(string host, int port, Action<string, Hashtable> dispatch)
			{
				JsonNode server = Data["Server"];
				if (port != server.I("Port") || !server["Hosts"].AsArray().Any(h => (string)h == host)) return null;
				Session s = new Session(++lastSession, dispatch);
				sessions.Add(s);
				return s;
			}
		}

		class Session : IConnection
		{
			readonly Action<string, Hashtable> dispatch;
			public readonly int Id;
			public User User;
			public UserRecord Record;
			public Room Room;

			public Session(int id, Action<string, Hashtable> dispatch)
			{
				Id = id;
				this.dispatch = dispatch;
			}

			public List<Room> RoomList { get { return User == null ? new List<Room>() : rooms; } }

			public void Send(IRequest request)
			{
				if (sessions.Contains(this)) Handle(this, request);
			}

			public void Close()
			{
				Room?.UserList.Remove(User);
				sessions.Remove(this);
			}

			public void Lost(string reason)
			{
				Close();
				dispatch(SFSEvent.CONNECTION_LOST, new Hashtable { ["reason"] = reason });
			}

			public void Push(string type, Hashtable args)
			{
				if (sessions.Contains(this)) dispatch(type, args);
			}
		}

		static void Handle(Session s, IRequest request)
		{
			switch (request) {
				// SmartFox's own login, without the game's sign-in: the user goes by the name given and has no game record.
				case LoginRequest login when login.Params == null && s.User == null && login.ZoneName == (string)Data["Server"]["Zone"]:
					s.User = new User(s.Id, login.UserName);
					s.Push(SFSEvent.LOGIN, new Hashtable { ["user"] = s.User, ["zone"] = login.ZoneName, ["data"] = new SFSObject() });
					break;
				case LoginRequest login:
					Login(s, login);
					break;
				case ExtensionRequest ext:
					if (s.Record == null || !commands.TryGetValue(ext.Command, out Func<UserRecord, ISFSObject, ISFSObject> command)) {
						Console.Error.WriteLine("CatTripServer: " + ext.Command + (s.Record == null ? " before login" : " is not a command") + ", no answer");
						break;
					}
					ISFSObject answer;
					try {
						answer = command(s.Record, ext.Params);
					} catch (Exception e) {
						Console.Error.WriteLine("CatTripServer: " + ext.Command + " failed, no answer: " + e);
						break;
					}
					if (answer != null) s.Push(SFSEvent.EXTENSION_RESPONSE, new Hashtable { ["cmd"] = ext.Command, ["params"] = answer });
					break;
				case JoinRoomRequest join:
					Room room = s.User == null ? null : rooms.Find(r => r.Name == join.Id as string);
					if (room == null || room == s.Room) break;
					s.Room?.UserList.Remove(s.User);
					s.Room = room;
					room.UserList.Add(s.User);
					s.Push(SFSEvent.ROOM_JOIN, new Hashtable { ["room"] = room });
					break;
				case PrivateMessageRequest msg:
					Session to = sessions.Find(x => x.User != null && x.User.Id == msg.RecipientId);
					if (s.User == null || to == null) break;
					Hashtable args = new Hashtable { ["message"] = msg.Message, ["sender"] = s.User };
					to.Push(SFSEvent.PRIVATE_MESSAGE, args);
					if (to != s) s.Push(SFSEvent.PRIVATE_MESSAGE, args);
					break;
				case PublicMessageRequest say:
					if (s.Room == null) break;
					Hashtable said = new Hashtable { ["message"] = say.Message, ["sender"] = s.User, ["room"] = s.Room };
					foreach (Session x in sessions.Where(x => x.Room == s.Room).ToList()) x.Push(SFSEvent.PUBLIC_MESSAGE, said);
					break;
				case LogoutRequest _:
					if (s.User == null) break;
					s.Room?.UserList.Remove(s.User);
					s.Room = null;
					s.User = null;
					s.Record = null;
					s.Push(SFSEvent.LOGOUT, new Hashtable { ["zoneName"] = (string)Data["Server"]["Zone"] });
					break;
			}
			Save();
		}

		// ---- answers ----

		static ISFSObject Ok()
		{
			ISFSObject r = new SFSObject();
			r.PutUtfString("result", "success");
			return r;
		}

		static ISFSObject Fail(string code, string message)
		{
			ISFSObject r = new SFSObject();
			r.PutUtfString("result", "failed");
			r.PutUtfString("ErrorCode", code);
			r.PutUtfString("ErrorMsg", message);
			return r;
		}

		// The SFS type of a JSON value follows what the client's getter expects of its key.
		static readonly HashSet<string> intArrayKeys = new HashSet<string> { "Clue", "BoxTreasure", "BoxLVUpItem" };

		// A JSON object as an SFS object, with only the given keys when some are given; keys starting with "_" are the server's own.
		static ISFSObject Sfs(JsonNode node, params string[] keys)
		{
			ISFSObject o = new SFSObject();
			foreach (KeyValuePair<string, JsonNode> kv in node.AsObject()) {
				string key = kv.Key;
				JsonNode v = kv.Value;
				if (key.StartsWith("_") || v == null || keys.Length > 0 && Array.IndexOf(keys, key) < 0) continue;
				if (v is JsonObject) o.PutSFSObject(key, Sfs(v));
				else if (v is JsonArray a) {
					if (intArrayKeys.Contains(key)) o.PutIntArray(key, a.Select(x => (int)x).ToArray());
					else o.PutSFSArray(key, Arr(a));
				} else if (v.GetValueKind() == JsonValueKind.String) o.PutUtfString(key, (string)v);
				else if (v.GetValueKind() != JsonValueKind.Number) o.PutBool(key, (bool)v);
				else if (key == "EnergyTime") o.PutLong(key, (long)v);
				else if (key == "exchange_count") o.PutDouble(key, (double)v);
				else o.PutInt(key, (int)v);
			}
			return o;
		}

		static ISFSArray Arr(IEnumerable<JsonNode> nodes, params string[] keys)
		{
			ISFSArray a = new SFSArray();
			foreach (JsonNode n in nodes) a.AddSFSObject(Sfs(n, keys));
			return a;
		}

		static ISFSArray Arr(params ISFSObject[] items)
		{
			ISFSArray a = new SFSArray();
			foreach (ISFSObject o in items) a.AddSFSObject(o);
			return a;
		}

		// Puts a list of changed entries, when there is one.
		static void PutChanged(ISFSObject r, string key, IEnumerable<JsonNode> nodes, params string[] keys)
		{
			if (nodes.Any()) r.PutSFSArray(key, Arr(nodes.Distinct(), keys));
		}

		static void PutWallet(ISFSObject r, UserRecord p, params string[] keys)
		{
			foreach (string key in keys) r.PutInt(key, p[key]);
		}

		// The field names of the GlobalTable classes, where the wire's keys differ (the client caches the tables as JSON of these classes).
		static readonly Dictionary<string, string> fieldNames = new Dictionary<string, string> {
			["MapUnlcok"] = "MapStatus", ["BoxTreasure"] = "BoxTreasureID", ["BoxLVUpItem"] = "BoxLVUpItemID",
			["UnlcokTreasureID"] = "UnlockTreasureID", ["UnlcokTreasureCount"] = "UnlockTreasureCount"
		};
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static string Json(JsonNode node)
		{
			return Clean(node).ToJsonString(jsonOptions);
		}

		static JsonNode Clean(JsonNode node)
		{
			if (node is JsonArray a) return new JsonArray(a.Select(Clean).ToArray());
			if (!(node is JsonObject o)) return node?.DeepClone();
			JsonObject c = new JsonObject();
			foreach (KeyValuePair<string, JsonNode> kv in o)
				if (!kv.Key.StartsWith("_")) c[fieldNames.TryGetValue(kv.Key, out string name) ? name : kv.Key] = Clean(kv.Value);
			return c;
		}

		// ---- data ----

		static JsonArray List(string table)
		{
			return Data[table].AsArray();
		}

		static JsonNode Row(string table, string key, int id)
		{
			return List(table).FirstOrDefault(n => n.I(key) == id);
		}

		static int Rule(string name)
		{
			return Data["Rules"].I(name);
		}

		static JsonNode Stage(int stageID)
		{
			return List("MapList").SelectMany(m => m["StageList"].AsArray()).FirstOrDefault(s => s.I("StageID") == stageID);
		}

		static int I(this JsonNode node, string key)
		{
			return (int)node[key];
		}

		// Adds n to the number at key, and returns the node.
		static JsonObject Plus(this JsonObject node, string key, int n)
		{
			node[key] = node.I(key) + n;
			return node;
		}

		static long Now { get { return new DateTimeOffset(Clock()).ToUnixTimeMilliseconds(); } }

		static JsonNode Pick(JsonArray weighted, string weightKey)
		{
			int roll = rng.Next(weighted.Sum(n => n.I(weightKey)));
			foreach (JsonNode n in weighted) if ((roll -= n.I(weightKey)) < 0) return n;
			return null;
		}
	}
}
