using UnityEngine;
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

/// <summary>
/// The lobby's link to the game server at SFS_HOST:SFS_PORT (127.0.0.1:9933 when unset). It logs in,
/// lists the game rooms from the roomListItem template, creates or joins one, and loads the online
/// table once the joined room holds four. The client stays in SmartFoxConnection.Connection across
/// scenes.
/// </summary>
public class LobbyController : MonoBehaviour
{
	public GameObject roomListItem;
	public Transform gamesList;

	private SmartFox sfs;
	private List<GameObject> items = new List<GameObject>();

	void Start()
	{
		sfs = SmartFoxConnection.Connection;
		if (sfs != null)
		{
			sfs.RemoveAllEventListeners();
		}
		if (sfs == null || !sfs.IsConnected)
		{
			if (sfs != null)
			{
				sfs.Disconnect();
			}
			sfs = new SmartFox();
			SmartFoxConnection.Connection = sfs;
			AddListeners();
			string host = Environment.GetEnvironmentVariable("SFS_HOST");
			string port = Environment.GetEnvironmentVariable("SFS_PORT");
			sfs.Connect(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, string.IsNullOrEmpty(port) ? 9933 : int.Parse(port));
		}
		else
		{
			AddListeners();
			// Back from a game: leave its room.
			if (sfs.LastJoinedRoom != null)
			{
				sfs.Send(new LeaveRoomRequest());
			}
			if (sfs.MySelf != null)
			{
				PlayerPrefs.SetString("InternetStatus", "Online");
				populateGamesList();
			}
		}
	}

	void AddListeners()
	{
		sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
		sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnError);
		sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnError);
		sfs.AddEventListener(SFSEvent.ROOM_ADD, OnRoomsChanged);
		sfs.AddEventListener(SFSEvent.ROOM_REMOVE, OnRoomsChanged);
		sfs.AddEventListener(SFSEvent.USER_COUNT_CHANGE, OnRoomsChanged);
		sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnRoomsChanged);
		sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnPlayerJoined);
		sfs.AddEventListener(SFSEvent.USER_ENTER_ROOM, OnPlayerJoined);
	}

	void Update()
	{
		if (sfs != null)
		{
			sfs.ProcessEvents();
		}
	}

	void OnConnection(BaseEvent evt)
	{
		if ((bool)evt.Params["success"])
		{
			// An empty name logs in as a guest.
			sfs.Send(new LoginRequest(ApplicationManager.userProfileName));
		}
		else
		{
			Debug.Log("Connection failed: " + evt.Params["errorMessage"]);
			PlayerPrefs.SetString("InternetStatus", "Offline");
		}
	}

	void OnConnectionLost(BaseEvent evt)
	{
		Debug.Log("Connection lost: " + evt.Params["reason"]);
		PlayerPrefs.SetString("InternetStatus", "Offline");
		populateGamesList();
	}

	void OnLogin(BaseEvent evt)
	{
		Debug.Log("Logged in as " + sfs.MySelf.Name);
		PlayerPrefs.SetString("InternetStatus", "Online");
		populateGamesList();
	}

	void OnError(BaseEvent evt)
	{
		Debug.Log(evt.Params["errorMessage"]);
	}

	void OnRoomsChanged(BaseEvent evt)
	{
		populateGamesList();
	}

	void OnPlayerJoined(BaseEvent evt)
	{
		populateGamesList();
		if (sfs.LastJoinedRoom != null && sfs.LastJoinedRoom.UserCount == 4)
		{
			sfs.RemoveAllEventListeners();
			Application.LoadLevel("MultiplayerGameScene");
		}
	}

	/// <summary>
	/// One item a game room, each a template copy named after its room; tapping it joins the room.
	/// </summary>
	public void populateGamesList()
	{
		foreach (GameObject item in items)
		{
			Destroy(item);
		}
		items.Clear();
		if (sfs == null || !sfs.IsConnected)
			return;
		foreach (Room room in sfs.RoomList)
		{
			if (!room.IsGame)
				continue;
			GameObject item = (GameObject)Instantiate(roomListItem);
			item.name = room.Name;
			item.transform.SetParent(gamesList);
			item.transform.position = gamesList.position + new Vector3(0, -80 * (items.Count + 1), 0);
			item.SetActive(true);
			RoomListItem listItem = item.GetComponent<RoomListItem>();
			listItem.RoomID = room.Id;
			listItem.RoomName.text = room.Name;
			listItem.RoomType.text = room.MaxUsers + " players";
			listItem.RoomPlayers.text = room.UserCount.ToString();
			listItem.RoomStatusMethod();
			listItem.button.onClick.AddListener(() => sfs.Send(new JoinRoomRequest(listItem.RoomID)));
			items.Add(item);
		}
	}

	/// <summary>
	/// Creates a game named after the player and joins it.
	/// </summary>
	public void createGame()
	{
		if (sfs != null && sfs.MySelf != null)
		{
			RoomSettings settings = new RoomSettings(sfs.MySelf.Name + "'s game");
			settings.MaxUsers = 4;
			settings.IsGame = true;
			settings.GroupId = "games";
			sfs.Send(new CreateRoomRequest(settings, true));
		}
	}

	/// <summary>
	/// Leaves the server before an offline game; the lost connection then empties the games list.
	/// </summary>
	public void reset()
	{
		if (sfs != null)
		{
			sfs.Disconnect();
		}
		MultiPlayerGameManager.reInitialize();
	}
}
