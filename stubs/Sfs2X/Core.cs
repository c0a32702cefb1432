// Stand-in for the SmartFox 2X events (Sfs2X.Core) and log levels (Sfs2X.Logging): an event is a type and a table of parameters.
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public BaseEvent(string type, Hashtable args)
		{
			Type = type;
			Params = args ?? new Hashtable();
		}

		public string Type { get; }
		public IDictionary Params { get; }
	}

	public class SFSEvent : BaseEvent
	{
		public static readonly string CONNECTION = "connection";
		public static readonly string CONNECTION_LOST = "connectionLost";
		public static readonly string LOGIN = "login";
		public static readonly string LOGIN_ERROR = "loginError";
		public static readonly string LOGOUT = "logout";
		public static readonly string ROOM_JOIN = "roomJoin";
		public static readonly string ROOM_JOIN_ERROR = "roomJoinError";
		public static readonly string PUBLIC_MESSAGE = "publicMessage";
		public static readonly string PRIVATE_MESSAGE = "privateMessage";
		public static readonly string EXTENSION_RESPONSE = "extensionResponse";

		public SFSEvent(string type, Hashtable args) : base(type, args) { }
	}
}

namespace Sfs2X.Logging
{
	/// <summary>
	/// SFS2X declares four levels, DEBUG 100, INFO 200, WARN 300 and ERROR 400; only two are here.
	/// </summary>
	public enum LogLevel
	{
		DEBUG = 100,
		WARN = 300
	}
}
