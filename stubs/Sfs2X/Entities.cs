// Stand-in for the SmartFox 2X entities (Sfs2X.Entities, .Managers, .Variables): users and rooms as the zone server keeps them.
using System.Collections.Generic;

namespace Sfs2X.Entities
{
	public class User
	{
		public User(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; }
		public string Name { get; }
	}

	public class Room
	{
		public Room(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; }
		public string Name { get; }
		public bool IsHidden { get { return false; } }
		public bool IsPasswordProtected { get { return false; } }
		public List<User> UserList { get; } = new List<User>();
	}
}

namespace Sfs2X.Entities.Managers
{
	using Sfs2X.Entities;

	public interface IRoomManager
	{
		List<Room> GetRoomList();
	}
}

namespace Sfs2X.Entities.Variables
{
	// The game imports this namespace and uses nothing from it.
	public interface UserVariable
	{
	}
}
