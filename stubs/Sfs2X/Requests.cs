// Stand-in for the SmartFox 2X requests the game sends (Sfs2X.Requests); the zone server reads their fields.
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
	}

	public class LoginRequest : IRequest
	{
		/// <summary>
		/// The password is ignored in this stub, unlike SmartFox, which sends it with the login.
		/// </summary>
		public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters = null)
		{
			UserName = userName;
			ZoneName = zoneName;
			Params = parameters;
		}

		public string UserName { get; }
		public string ZoneName { get; }
		public ISFSObject Params { get; }
	}

	public class ExtensionRequest : IRequest
	{
		public ExtensionRequest(string extCmd, ISFSObject parameters)
		{
			Command = extCmd;
			Params = parameters ?? new SFSObject();
		}

		public string Command { get; }
		public ISFSObject Params { get; }
	}

	public class JoinRoomRequest : IRequest
	{
		// id is the room's name (string) or id (int).
		public JoinRoomRequest(object id, string pass = null, int? roomIdToLeave = null)
		{
			// pass and roomIdToLeave are ignored here; SmartFox sends both with the join.
			Id = id;
		}

		public object Id { get; }
	}

	public class PrivateMessageRequest : IRequest
	{
		public PrivateMessageRequest(string message, int recipientId)
		{
			Message = message;
			RecipientId = recipientId;
		}

		public string Message { get; }
		public int RecipientId { get; }
	}

	public class PublicMessageRequest : IRequest
	{
		public PublicMessageRequest(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}

	public class LogoutRequest : IRequest
	{
	}
}
