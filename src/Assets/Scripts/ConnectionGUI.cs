/*
 * ConnectionGUI for SmartFox Server 2X
 */

using UnityEngine;
using Sfs2X;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

using System.Collections.Generic;

/// <summary>
/// Standalone connect and disconnect panel with its own SmartFox client, separate from Connection.
/// It shows the client status and the library's log messages for logLevel.
/// </summary>
public class ConnectionGUI : MonoBehaviour {

	public GUISkin sfsSkin;

	private SmartFox smartFox;
	public string serverName = "192.168.0.7";
	public int serverPort = 9933;
	public LogLevel logLevel = LogLevel.DEBUG;

	private string statusMessage = string.Empty;
	private List<string> logMessages = new List<string>();
	private Vector2 logScrollPosition;
	
	void Start()
	{
		// Make sure the application gets the right security policies for initiating the socket connection
		if (Application.isWebPlayer || Application.isEditor)
		{
			if (!Security.PrefetchSocketPolicy(serverName, serverPort, 500))
				Debug.LogError("Security Exception. Policy file loading failed!");
		}
		
		smartFox = new SmartFox(true);
		
		// Register SmartFox event listeners
		smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);

		// Library log messages for logLevel go to OnDebugMessage, which feeds the on-screen log.
		smartFox.AddLogListener(logLevel, OnDebugMessage);

		// Show version number in status message
		statusMessage = "Not connected (client API v" + smartFox.Version + ")";
		logMessages.Add("LOG MESSAGES");
	}
	
	void FixedUpdate()
	{
		// smartFox is created in Start, which Unity runs before the first FixedUpdate.
		smartFox.ProcessEvents();
	}
	
	void OnGUI()
	{
		if (smartFox == null)
			return;
			
		GUI.skin = sfsSkin;
		
		float modalW = 400;
		float modalH = 300;
		// Centres a 400 by 300 panel; on a 1024 by 768 screen it starts at (312, 234).
		float modalX = Screen.width/2 - modalW/2;
		float modalY = Screen.height/2 - modalH/2;

		GUILayout.BeginArea(new Rect(modalX, modalY, modalW, modalH));
			GUILayout.Box("Connector", GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
			GUILayout.BeginVertical();                
                // Nested areas use coordinates relative to the panel, so the log fills 360 by 200
                // from (20, 25). sfsSkin must contain at least one custom style for
                // customStyles[0].
                GUILayout.BeginArea(new Rect(20, 25, modalW - 40, modalH - 100), GUI.skin.customStyles[0]);
                    logScrollPosition = GUILayout.BeginScrollView(logScrollPosition, false, false);
                        foreach (string logMessage in logMessages)
                            GUILayout.Label(logMessage);
                    GUILayout.EndScrollView();
                    
                GUILayout.EndArea();

                // The status row starts at y 230, just below the log area.
                GUILayout.BeginArea(new Rect(20, modalH - 70, modalW - 40, 80));
					
						GUIStyle statusLabelStyle = new GUIStyle(GUI.skin.label);
						statusLabelStyle.alignment = TextAnchor.MiddleCenter;
						
						GUILayout.Label("Client status: " + statusMessage, statusLabelStyle);
						GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						
						// The single button offers CONNECT or DISCONNECT depending on the current
						// connection state. The connection result comes back through OnConnection.
						if (!smartFox.IsConnected) {
							if (GUILayout.Button ("CONNECT")) {
								smartFox.Connect(serverName, serverPort);
							}					
						} else {
							if (GUILayout.Button("DISCONNECT"))
							{
								smartFox.Disconnect();
							}
						}
						
						GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();

				GUILayout.EndArea();
				
			GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	/*
	 * SFS2X callback handlers
	 */
	#region SFS2X API Event Handlers
	// This is always the first event fired (in response to a Connect request)
	public void OnConnection(BaseEvent evt)
	{
		bool success = (bool)evt.Params["success"];
		
		if (success)
		{            
			statusMessage = "Connection successful!";
		}
		else
		{            
			statusMessage = "Can't connect to server!";
		}
	}
	
	public void OnConnectionLost(BaseEvent evt)
	{
		statusMessage = "Connection lost; reason: " + (string)evt.Params["reason"];
	}
	
	public void OnDebugMessage(BaseEvent evt)
	{
		string message = (string)evt.Params["message"];
		// Every message is kept and redrawn in the scroll view on each OnGUI pass.
		logMessages.Add(message);

        Debug.Log("[SFS DEBUG] " + message);
	}    


    public void OnApplicationQuit () {
        smartFox.Disconnect();
    }

    #endregion

}
