/*
 * Keeps one SmartFox client that connects, logs in with a fixed user name, joins the first open
 * room and relays jump and slide commands between two players. init builds the client, registers
 * the handlers and starts connecting, and FixedUpdate pumps queued events into those handlers.
 * After a connection, startLogin sends the login, and OnLogin chains into ReadRoomListAndJoin and
 * then JoinRoom. getPlayer must run once the opponent is in the room, because it sets FriendID.
 * sendCommand targets FriendID, and onPrivateMessage uses it to pick which private messages move
 * the player2 cat.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

using System.Collections;
using System.Collections.Generic;

public class Connection : Singleton<Connection> {

	/// <summary>
	/// Null until init runs; startLogin, getPlayer and sendCommand use it without a check, so they
	/// assume init has been called.
	/// </summary>
	private SmartFox smartFox;
	public string serverName = "192.168.0.7";
	public int serverPort = 9933;

	private bool isLoggedIn;
	/// <summary>
	/// True while a join request is pending, so JoinRoom refuses a second request. OnJoinRoom,
	/// OnJoinRoomError, OnLogout or OnConnectionLost clears it.
	/// </summary>
	private bool isJoining;
	private int roomSelection = 0;
	private string[] roomStrings;
	private string zone = "CatTrip";
	private string username = string.Empty;
	private string password = string.Empty;
	private string loginErrorMessage = string.Empty;
	private string serverConnectionStatusMessage = string.Empty;
	/// <summary>
	/// Chat lines from public and private messages. Every access locks messagesLocker, and each
	/// successful room join empties the list.
	/// </summary>
	private ArrayList messages = new ArrayList();
	private object messagesLocker = new object();
	/// <summary>
	/// User id of the opponent chosen by getPlayer. It stays 0 until then, so calling sendCommand
	/// before getPlayer addresses user id 0.
	/// </summary>
	private int FriendID = 0;
	private CatAction friendCatAction;
	public Connection()
	{
	}
	private void Start()
	{

	}

	/// <summary>
	/// Calling init again disconnects the old client and replaces it. FixedUpdate only processes
	/// the current field, so events of the old client are no longer dispatched.
	/// </summary>
	public void init (){
		if (smartFox != null) {
			smartFox.Disconnect();
		}
		smartFox = new SmartFox(true);
		// Register SmartFox event listeners
		smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinRoomError);
		smartFox.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
		smartFox.AddEventListener(SFSEvent.PRIVATE_MESSAGE, onPrivateMessage);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, onExtensionResponse);

		smartFox.AddLogListener(LogLevel.DEBUG, OnDebugMessage);

		// Connecting is asynchronous; the outcome arrives later through OnConnection.
		smartFox.Connect(serverName, serverPort);
	}

	public void onExtensionResponse(BaseEvent evt)
	{
		Debug.Log("onExtensionResponse....");
		//取得Server回傳的值
		string cmd = (string) evt.Params["cmd"];
		ISFSObject dataObj = (ISFSObject) evt.Params["params"];

		// Only the getAllClues reply is handled: each entry of its ClueList array is logged with
		// its id, name and description. Other commands are ignored.
		if (cmd.Equals ("getAllClues")) {
			ISFSArray ClueList =dataObj.GetSFSArray("ClueList");
			for (int i =0;i<ClueList.Size();i++){
				Debug.Log("ClueID :"+ClueList.GetSFSObject(i).GetInt("ClueID")+
				          "ClueName :"+ClueList.GetSFSObject(i).GetUtfString("ClueName")+
				          "ClueDec :"+ClueList.GetSFSObject(i).GetUtfString("ClueDec")
				          );
			}
		}

	}

	/// <summary>
	/// Must follow a successful connection. The fixed user name and empty password are sent to the
	/// zone in zone, and the reply arrives as OnLogin or OnLoginError.
	/// </summary>
	public void startLogin(){
				username = "player1";
				smartFox.Send(new LoginRequest(username, password, zone));
	}

	public void getClueList(){
		Debug.Log ("getAllClues....");
	}

	/// <summary>
	/// Needs a joined room. Returns the id of the first listed user who is not the local user. For
	/// example, users 3 (self) and 5 give 5 and set FriendID to 5. If nobody else is present it
	/// returns 0 and leaves FriendID unchanged.
	/// </summary>
	public int getPlayer(){
		Debug.Log ("getPlayer.................");
		//取得房間中，對手的ID
		foreach (User user in smartFox.LastJoinedRoom.UserList) 
		{
			int id =user.Id;
			if(id.Equals(smartFox.MySelf.Id))
				continue;
			Debug.Log("friend id..................:"+user.Id);
			FriendID = user.Id;
			return user.Id;
		}
		return 0 ;
	}

	//發送指令給指定對手
	public void sendCommand(string cmd){
		// The command text travels as a private message, and the opponent's onPrivateMessage acts
		// on it only if it is exactly jump or slide.
		smartFox.Send(new PrivateMessageRequest(cmd, FriendID));
	}

	private void FixedUpdate() {
		if (smartFox != null) {
			// Queued SmartFox events reach the registered handlers from this call, so the handlers
			// run on Unity's main thread.
			smartFox.ProcessEvents();
		}
	}

	public void OnConnection(BaseEvent evt) {
		bool success = (bool)evt.Params["success"];
		string error = (string)evt.Params["errorMessage"];

		if (success) {
			serverConnectionStatusMessage = "Connection successful!";

		} else {
			serverConnectionStatusMessage = "Can't connect to server!";
		}
        Debug.Log("OnConnection:"+serverConnectionStatusMessage);
	}

	public void OnConnectionLost(BaseEvent evt) {
		Debug.Log("OnConnectionLost");
		// Both flags reset, so a later login and join start from a clean state.
		isLoggedIn = false;
		isJoining = false;
		serverConnectionStatusMessage = "Connection lost; reason: " + (string)evt.Params["reason"];
        Debug.Log("OnConnectionLost:" + serverConnectionStatusMessage);
        
    }

	public void OnLogin(BaseEvent evt) {
		isLoggedIn = true;
		Debug.Log("Logged in successfully.............!!!!!!");
		// A successful login leads straight into choosing and joining a room.
		ReadRoomListAndJoin();
	}

	public void OnLoginError(BaseEvent evt) {
		Debug.Log("Login error: " + (string)evt.Params["errorMessage"]);
	}

	private void OnLogout(BaseEvent evt) {
		Debug.Log("OnLogout");
		isLoggedIn = false;
		isJoining = false;
	}

	private void OnJoinRoom(BaseEvent evt) {
		Room room = (Room)evt.Params["room"];
		Debug.Log("Room " + room.Name + " joined successfully");
		lock (messagesLocker) {
			// Each successful join drops the chat of the previous room.
			messages.Clear();
		}
		isJoining = false;
	}

	private void OnJoinRoomError(BaseEvent evt) {
		Debug.Log("Room join error: " + (string)evt.Params["errorMessage"]);
		isJoining = false;
	}

	private void onPrivateMessage(BaseEvent evt)
	{
		string message = (string)evt.Params["message"];
		User sender = (User)evt.Params["sender"];
		
		lock (messagesLocker)
		{
			messages.Add(sender.Name + "private said: " + message);
		}

		// Only messages from the opponent chosen by getPlayer move the local copy of that
		// opponent; messages from other senders are just stored and logged.
		if(sender.Id.Equals(FriendID))
		{
			// The lookup runs on every such message, so a player2 object carrying a CatAction
			// component must exist in the scene.
			friendCatAction = GameObject.Find ("player2").GetComponent<CatAction>();
			if(message.Equals("jump")){
				friendCatAction.Jump();
			} else if(message.Equals("slide")){
				friendCatAction.Slide();
			}
		}
		Debug.Log("private msg ... User "+ sender.Name + "private said: " + message);
	}


	private void OnPublicMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
		User sender = (User)evt.Params["sender"];
		
		lock (messagesLocker) {
			messages.Add("User id"+ sender.Id + sender.Name + " said: " + message);
		}
		Debug.Log("User id"+ sender.Id + "User "+ sender.Name + " said: " + message);
	}

	

	public void OnDebugMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
	}

	private void ReadRoomListAndJoin()
	{
		Debug.Log("Room list: ");
		List<Room> rooms = smartFox.RoomManager.GetRoomList();
		List<string> roomNames = new List<string>();

		foreach(Room room in rooms)
		{
			// Hidden and password-protected rooms are left out, since JoinRoom sends no password.
			// For example, rooms Lobby (hidden), A and B (locked) give roomStrings [A], and A is
			// joined.
			if(room.IsHidden || room.IsPasswordProtected)
				continue;

			roomNames.Add(room.Name);
			Debug.Log("Room id: "+room.Id+" has name: "+ room.Name );
		}
		roomStrings = roomNames.ToArray();

		// Joins only when no room has been joined yet and at least one open room exists.
		if(smartFox.LastJoinedRoom == null && roomStrings.Length > 0)
		{
			JoinRoom(roomStrings[0]);
		}
	}

	private void JoinRoom(string roomName)
	{
		if (isJoining)
			return;
		
		isJoining = true;

		Debug.Log("Joining room: " + roomName);

		// When the client is already in a room, its id is passed as the room to leave, so the
		// server swaps rooms in one request.
		if (smartFox.LastJoinedRoom == null)
		{
			smartFox.Send(new JoinRoomRequest(roomName));
		}
		else
		{
			smartFox.Send(new JoinRoomRequest(roomName, string.Empty, smartFox.LastJoinedRoom.Id));
		}
	}
	


	private void Update () {
	}

	public void OnApplicationQuit () {
		if (smartFox != null) {
			smartFox.Disconnect();
		}
	}
}
