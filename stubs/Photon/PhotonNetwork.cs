// Stand-in for Photon PUN's PhotonNetwork: one in-process client whose server answers arrive on a later frame, plus stand-in-only calls for the other players.
using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public delegate void EventCallback (byte eventCode, object content, int senderId);

public static class PhotonNetwork {
	enum State { Disconnected, Connecting, Master, Joining, InRoom, Leaving, Disconnecting }

	public class SentEvent {
		public byte code;
		public object content;
		public bool sendReliable;
	}

	public static string gameVersion;
	public static bool autoJoinLobby;
	public static bool isMessageQueueRunning = true;
	public static EventCallback OnEventCall;
	public static List<FriendInfo> Friends;
	public static PhotonPlayer player = new PhotonPlayer (-1, null);

	public static readonly List<SentEvent> Outbox = new List<SentEvent> ();

	static State state = State.Disconnected;
	static Room currentRoom;
	static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room> ();
	static readonly HashSet<string> onlineUsers = new HashSet<string> ();
	static readonly Queue<Action> incoming = new Queue<Action> ();
	static PhotonHandler handler;

	public static string playerName {
		get { return player.name; }
		set { player.name = value; }
	}

	public static bool connected {
		get { return state != State.Disconnected && state != State.Connecting && state != State.Disconnecting; }
	}

	public static bool connectedAndReady {
		get { return state == State.Master || state == State.InRoom; }
	}

	public static ConnectionState connectionState {
		get {
			if (state == State.Disconnected)
				return ConnectionState.Disconnected;
			if (state == State.Disconnecting)
				return ConnectionState.Disconnecting;
			return state == State.Connecting ? ConnectionState.Connecting : ConnectionState.Connected;
		}
	}

	public static ServerConnection Server {
		get { return state == State.InRoom || state == State.Leaving ? ServerConnection.GameServer : ServerConnection.MasterServer; }
	}

	public static bool inRoom {
		get { return state == State.InRoom; }
	}

	public static Room room {
		get { return inRoom ? currentRoom : null; }
	}

	/// <summary>
	/// This stub uses no network and ignores the region: the connection always succeeds on a later
	/// PhotonHandler Update.
	/// </summary>
	public static bool ConnectToRegion (CloudRegionCode region, string gameVersion) {
		if (state != State.Disconnected)
			return false;
		PhotonNetwork.gameVersion = gameVersion;
		if (handler == null) {
			GameObject go = new GameObject ("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad (go);
			handler = go.AddComponent<PhotonHandler> ();
		}
		state = State.Connecting;
		incoming.Enqueue (delegate {
			state = State.Master;
			SendMonoMessage ("OnConnectedToMaster");
		});
		return true;
	}

	/// <summary>
	/// Answers that are still pending are dropped, and this stub sends no disconnect callback,
	/// unlike PUN, which calls OnDisconnectedFromPhoton.
	/// </summary>
	public static void Disconnect () {
		LeaveCurrentRoom ();
		incoming.Clear ();
		state = State.Disconnecting;
		incoming.Enqueue (delegate { state = State.Disconnected; });
	}

	public static bool CreateRoom (string roomName, RoomOptions roomOptions, TypedLobby typedLobby) {
		if (state != State.Master)
			return false;
		state = State.Joining;
		int maxPlayers = roomOptions != null ? roomOptions.maxPlayers : 0;
		incoming.Enqueue (delegate {
			if (rooms.ContainsKey (roomName)) {
				state = State.Master;
				SendMonoMessage ("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exist." } });
				return;
			}
			rooms [roomName] = new Room (roomName, maxPlayers);
			EnterRoom (rooms [roomName]);
			SendMonoMessage ("OnCreatedRoom");
			SendMonoMessage ("OnJoinedRoom");
		});
		return true;
	}

	public static bool JoinRoom (string roomName) {
		if (state != State.Master)
			return false;
		state = State.Joining;
		incoming.Enqueue (delegate {
			Room r;
			if (!rooms.TryGetValue (roomName, out r) || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers)) {
				state = State.Master;
				SendMonoMessage ("OnPhotonJoinRoomFailed", new object[] { new object[] { (short)32758, "Game does not exist or is full" } });
				return;
			}
			EnterRoom (r);
			SendMonoMessage ("OnJoinedRoom");
		});
		return true;
	}

	public static bool LeaveRoom () {
		if (state != State.InRoom)
			return false;
		LeaveCurrentRoom ();
		state = State.Leaving;
		incoming.Enqueue (delegate {
			state = State.Master;
			SendMonoMessage ("OnLeftRoom");
			SendMonoMessage ("OnConnectedToMaster");
		});
		return true;
	}

	public static bool FindFriends (string[] friendsToFind) {
		if (state != State.Master)
			return false;
		incoming.Enqueue (delegate {
			Friends = new List<FriendInfo> ();
			foreach (string id in friendsToFind) {
				FriendInfo info = new FriendInfo ();
				info.Name = id;
				foreach (Room r in rooms.Values)
					if (r.players.Exists (p => p.userId == id))
						info.Room = r.name;
				info.IsOnline = info.Room != null || onlineUsers.Contains (id);
				Friends.Add (info);
			}
			SendMonoMessage ("OnUpdatedFriendList");
		});
		return true;
	}

	/// <summary>
	/// The event reaches no other player in this stub: it is only added to Outbox, and options are
	/// ignored.
	/// </summary>
	public static bool RaiseEvent (byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options) {
		if (state != State.InRoom)
			return false;
		SentEvent e = new SentEvent ();
		e.code = eventCode;
		e.content = eventContent;
		e.sendReliable = sendReliable;
		Outbox.Add (e);
		return true;
	}

	static void EnterRoom (Room r) {
		player.ID = r.NextActorID ();
		r.players.Add (player);
		currentRoom = r;
		state = State.InRoom;
	}

	static void LeaveCurrentRoom () {
		if (currentRoom == null)
			return;
		currentRoom.players.Remove (player);
		if (currentRoom.playerCount == 0)
			rooms.Remove (currentRoom.name);
		currentRoom = null;
	}

	static void SendMonoMessage (string methodName, params object[] args) {
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()) {
			if (mb == null)
				continue;
			MethodInfo m = mb.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				continue;
			m.Invoke (mb, m.GetParameters ().Length == 0 ? null : args);
		}
	}

	/// <summary>
	/// Only answers queued before this call run in this frame, so an answer that a callback queues
	/// waits for the next Update.
	/// </summary>
	internal static void DispatchIncomingCommands () {
		int count = incoming.Count;
		while (count-- > 0 && isMessageQueueRunning && incoming.Count > 0)
			incoming.Dequeue () ();
	}

	// Stand-in only: what a test or the host uses to play the other players and the server.

	public static PhotonPlayer AddRoom (string roomName, string creatorUserId, Hashtable creatorProperties = null) {
		Room r = new Room (roomName, 2);
		rooms [roomName] = r;
		PhotonPlayer p = new PhotonPlayer (1, creatorUserId);
		p.name = creatorUserId;
		if (creatorProperties != null)
			p.customProperties = creatorProperties;
		r.players.Add (p);
		return p;
	}

	public static void SetUserOnline (string userId, bool online = true) {
		if (online)
			onlineUsers.Add (userId);
		else
			onlineUsers.Remove (userId);
	}

	public static PhotonPlayer OtherPlayerJoins (string userId, Hashtable properties = null) {
		Room r = currentRoom;
		PhotonPlayer p = new PhotonPlayer (r.NextActorID (), userId);
		p.name = userId;
		if (properties != null)
			p.customProperties = properties;
		r.players.Add (p);
		incoming.Enqueue (delegate {
			if (currentRoom == r)
				SendMonoMessage ("OnPhotonPlayerConnected", p);
		});
		return p;
	}

	public static void DeliverEvent (byte eventCode, object content, int senderId) {
		incoming.Enqueue (delegate {
			if (OnEventCall != null)
				OnEventCall (eventCode, content, senderId);
		});
	}

	public static void ResetStandIn () {
		if (handler != null)
			UnityEngine.Object.Destroy (handler.gameObject);
		handler = null;
		state = State.Disconnected;
		currentRoom = null;
		rooms.Clear ();
		onlineUsers.Clear ();
		incoming.Clear ();
		Outbox.Clear ();
		Friends = null;
		OnEventCall = null;
		gameVersion = null;
		autoJoinLobby = false;
		isMessageQueueRunning = true;
		player = new PhotonPlayer (-1, null);
	}
}

public class PhotonHandler : MonoBehaviour {
	void Update () {
		PhotonNetwork.DispatchIncomingCommands ();
	}
}
