/*
 * Persistent singleton between Photon and the game. Photon's connection and room callbacks fire
 * lists of Actions that were registered per event. A fired list is removed before its callbacks
 * run, so a caller must register again to hear the next occurrence. Custom Photon events go to
 * GameManager as object[] whenever a GameManager exists. The room helpers wrap Photon calls, and a
 * created room is capped at two players.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's side of Photon: turns Photon's callbacks into PhotonManager.Events for one-shot
/// observers, and carries the private match's messages between GameManager and the friend.
/// </summary>
public class NetworkManager : MonoBehaviour {
	public static NetworkManager instance;

	public bool createdRoom;

	private Dictionary<PhotonManager.Events, List<Action>> observers = new Dictionary<PhotonManager.Events, List<Action>> ();

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
		// OnEventCall is a static event, so the subscription is undone in OnDestroy to stop it
		// reaching this object once destroyed.
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDestroy () {
		PhotonNetwork.OnEventCall -= OnEvent;
	}

	public void AddObserver (PhotonManager.Events action, Action callback) {
		if (!observers.ContainsKey (action)) {
			observers [action] = new List<Action> ();
		}
		observers [action].Add (callback);
	}

	public void CancelObserver (PhotonManager.Events action) {
		observers.Remove (action);
	}

	/// <summary>
	/// Each observer runs once; those whose object was destroyed are dropped.
	/// </summary>
	private void Fire (PhotonManager.Events action) {
		List<Action> callbacks;
		if (!observers.TryGetValue (action, out callbacks)) {
			return;
		}
		// Removing before invoking means a callback that calls AddObserver for the same event is
		// queued for the next firing, not run in this loop.
		observers.Remove (action);
		foreach (Action callback in callbacks) {
			UnityEngine.Object target = callback.Target as UnityEngine.Object;
			// Unity's overloaded == makes a destroyed object equal null while the reference is
			// still set; the is check keeps delegates whose Target is not a Unity object, such as
			// static methods, from being skipped.
			if (callback.Target is UnityEngine.Object && target == null) {
				continue;
			}
			callback ();
		}
	}

	public bool IsConnected () {
		return PhotonNetwork.connected;
	}

	public bool IsConnectedAndReady () {
		return PhotonNetwork.connectedAndReady;
	}

	public bool IsOnMasterServer () {
		return PhotonNetwork.Server == ServerConnection.MasterServer;
	}

	public bool IsReadyToStartMatch () {
		return PhotonNetwork.inRoom && PhotonNetwork.room.playerCount == 2;
	}

	public bool GetFriendsFacebook (string[] ids) {
		return PhotonNetwork.FindFriends (ids);
	}

	public bool CreatePrivateRoom (string name) {
		RoomOptions options = new RoomOptions ();
		options.maxPlayers = 2;
		// Records whether Photon accepted the create request; the room itself is reported later
		// through OnCreatedRoom.
		createdRoom = PhotonNetwork.CreateRoom (name, options, null);
		return createdRoom;
	}

	public bool JoinPrivateRoom (string name) {
		return PhotonNetwork.JoinRoom (name);
	}

	public void LeaveRoom () {
		PhotonNetwork.LeaveRoom ();
	}

	public void SendGameEvent (byte code, object[] data) {
		PhotonNetwork.RaiseEvent (code, data, true, null);
	}

	private void OnEvent (byte code, object content, int senderId) {
		if (GameManager.instance != null) {
			GameManager.instance.OnRemoteEvent (code, (object[])content);
		}
	}

	void OnConnectedToMaster () {
		// Both events fire on reaching the master server, so observers of either are answered at
		// the same moment.
		Fire (PhotonManager.Events.Connected);
		Fire (PhotonManager.Events.ConnectedAndReady);
	}

	void OnCreatedRoom () {
		Fire (PhotonManager.Events.RoomCreated);
	}

	// A join ends in one of two answers; the observers of the other one are dropped.
	void OnJoinedRoom () {
		CancelObserver (PhotonManager.Events.FailedJoinRoom);
		Fire (PhotonManager.Events.JoinedRoom);
	}

	void OnPhotonJoinRoomFailed (object[] codeAndMsg) {
		Debug.Log ("Join room failed: " + codeAndMsg [1]);
		CancelObserver (PhotonManager.Events.JoinedRoom);
		Fire (PhotonManager.Events.FailedJoinRoom);
	}

	void OnPhotonPlayerConnected (PhotonPlayer player) {
		Fire (PhotonManager.Events.PlayerConnected);
	}

	void OnUpdatedFriendList () {
		foreach (FriendInfo friend in PhotonNetwork.Friends) {
			// 2 means in a room, 1 online, 0 offline; being in a room takes precedence over
			// online.
			int status = friend.IsInRoom ? 2 : (friend.IsOnline ? 1 : 0);
			FacebookFacade.SetFriendStatus (friend.Name, status);
		}
		Fire (PhotonManager.Events.LoadFriends);
	}
}
