// Stand-in for the SmartFox 2X client (Sfs2X.SmartFox): no socket; it talks in process to the zone server registered in SmartFox.Server.
// The server's answers are queued as events that ProcessEvents() dispatches on the caller's thread, as the real client does.
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Managers;
using Sfs2X.Logging;
using Sfs2X.Requests;

namespace Sfs2X
{
	// The zone server a SmartFox reaches in place of a host; the game server registers itself in SmartFox.Server.
	public interface IServer
	{
		// Opens a connection to host:port, or returns null when nothing answers there.
		// The server hands each event for this client (type, parameters) to dispatch.
		IConnection Connect(string host, int port, Action<string, Hashtable> dispatch);
	}

	// One client's connection to the zone server.
	public interface IConnection
	{
		void Send(IRequest request);
		void Close();
		List<Room> RoomList { get; }
	}

	public class SmartFox
	{
		public static IServer Server;

		readonly bool debug;
		readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
		readonly List<KeyValuePair<LogLevel, EventListenerDelegate>> logListeners = new List<KeyValuePair<LogLevel, EventListenerDelegate>>();
		readonly Queue<BaseEvent> events = new Queue<BaseEvent>();
		IConnection connection;

		public SmartFox(bool debug)
		{
			this.debug = debug;
			RoomManager = new Rooms(this);
		}

		public string Version { get { return "1.7.3"; } }
		public bool IsConnected { get { return connection != null; } }
		public User MySelf { get; private set; }
		public Room LastJoinedRoom { get; private set; }
		public IRoomManager RoomManager { get; }
		public List<Room> RoomList { get { return RoomManager.GetRoomList(); } }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			if (!listeners.TryGetValue(eventType, out List<EventListenerDelegate> list)) listeners[eventType] = list = new List<EventListenerDelegate>();
			list.Add(listener);
		}

		public void AddLogListener(LogLevel logLevel, EventListenerDelegate eventListener)
		{
			logListeners.Add(new KeyValuePair<LogLevel, EventListenerDelegate>(logLevel, eventListener));
		}

		public void Connect(string host, int port)
		{
			if (connection != null) {
				Log(LogLevel.WARN, "Connect: already connected");
				return;
			}
			Log(LogLevel.DEBUG, "Connecting to " + host + ":" + port);
			connection = Server == null ? null : Server.Connect(host, port, Receive);
			Hashtable args = new Hashtable { ["success"] = connection != null };
			if (connection == null) args["errorMessage"] = "Connection failed: no server answers at " + host + ":" + port;
			Receive(SFSEvent.CONNECTION, args);
		}

		public void Send(IRequest request)
		{
			if (connection == null) {
				Log(LogLevel.WARN, "Send: not connected, " + request.GetType().Name + " dropped");
				return;
			}
			ExtensionRequest ext = request as ExtensionRequest;
			Log(LogLevel.DEBUG, "Send " + request.GetType().Name + (ext == null ? string.Empty : " " + ext.Command));
			connection.Send(request);
		}

		// Dispatches the events received so far; those that arrive meanwhile wait for the next call.
		public void ProcessEvents()
		{
			for (int n = events.Count; n > 0 && events.Count > 0; n--) {
				BaseEvent evt = events.Dequeue();
				if (listeners.TryGetValue(evt.Type, out List<EventListenerDelegate> list))
					foreach (EventListenerDelegate listener in list.ToArray()) listener(evt);
			}
		}

		public void Disconnect()
		{
			if (connection == null) return;
			connection.Close();
			Receive(SFSEvent.CONNECTION_LOST, new Hashtable { ["reason"] = "manual" });
		}

		// An event from the server (or this client): the client's state follows at once, the listeners hear of it in ProcessEvents.
		void Receive(string type, Hashtable args)
		{
			if (type == SFSEvent.LOGIN) MySelf = (User)args["user"];
			else if (type == SFSEvent.ROOM_JOIN) LastJoinedRoom = (Room)args["room"];
			else if (type == SFSEvent.LOGOUT || type == SFSEvent.CONNECTION_LOST) {
				MySelf = null;
				LastJoinedRoom = null;
				if (type == SFSEvent.CONNECTION_LOST) connection = null;
			}
			Log(LogLevel.DEBUG, "Event " + type);
			events.Enqueue(new SFSEvent(type, args));
		}

		void Log(LogLevel level, string message)
		{
			if (level == LogLevel.DEBUG && !debug) return;
			// Here a listener hears messages of its level and every higher one; in SFS2X each
			// listener hears only the level it was added for.
			foreach (KeyValuePair<LogLevel, EventListenerDelegate> l in logListeners.ToArray())
				if (level >= l.Key) l.Value(new BaseEvent("logMessage", new Hashtable { ["message"] = "[SFS - " + level + "] " + message }));
		}

		class Rooms : IRoomManager
		{
			readonly SmartFox sfs;

			public Rooms(SmartFox sfs) { this.sfs = sfs; }

			public List<Room> GetRoomList()
			{
				return sfs.connection == null ? new List<Room>() : new List<Room>(sfs.connection.RoomList);
			}
		}
	}
}
