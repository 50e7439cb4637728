using System;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

public class Lobby : MonoBehaviour {

	/// <summary>
	/// The game server, set with the scene.
	/// </summary>
	public string host;
	public int port;

	private SmartFox smartFox;

	/// <summary>
	/// Logs in as login + uniqueID, a 10-character id made once, since multiNames cuts 10
	/// characters off each room user name.
	/// </summary>
	void Start () {
		Application.runInBackground=true;
		if(BaseProfile.instance.uniqueID==string.Empty)
		{
			BaseProfile.instance.uniqueID=Guid.NewGuid().ToString("N").Substring(0,10);
		}
		smartFox=new SmartFox();
		smartFox.AddEventListener(SFSEvent.CONNECTION,OnConnection);
		smartFox.AddEventListener(SFSEvent.LOGIN,OnLogin);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN,OnRoomJoin);
		smartFox.AddEventListener(SFSEvent.USER_ENTER_ROOM,OnRoomJoin);
		smartFox.Connect(host,port);
	}

	void Update () {
		smartFox.ProcessEvents();
	}

	void OnConnection(BaseEvent e)
	{
		if((bool)e.Params["success"])
		{
			SmartFoxConnection.Connection=smartFox;
			smartFox.Send(new LoginRequest(BaseProfile.instance.login+BaseProfile.instance.uniqueID));
		}else
		{
			Debug.LogError("No game server at "+host+":"+port);
		}
	}

	/// <summary>
	/// Joins a game room that waits for a second player, or makes one, in one request, so that two
	/// players arriving together meet.
	/// </summary>
	void OnLogin(BaseEvent e)
	{
		RoomSettings settings=new RoomSettings(smartFox.MySelf.Name);
		settings.MaxUsers=2;
		settings.IsGame=true;
		settings.GroupId="games";
		smartFox.Send(new QuickJoinOrCreateRoomRequest(null,new List<string>{"games"},settings));
	}

	/// <summary>
	/// The game starts once both players are in the room.
	/// </summary>
	void OnRoomJoin(BaseEvent e)
	{
		Main.whoami=smartFox.MySelf.PlayerId;
		Room room=smartFox.LastJoinedRoom;
		if(room.UserCount<room.MaxUsers)
		{
			Debug.Log("Waiting for an opponent in "+room.Name);
			return;
		}
		smartFox.RemoveAllEventListeners();
		Main.LoadSceneS("Game",false);
	}
}
