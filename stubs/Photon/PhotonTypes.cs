// Stand-in for Photon PUN's small types: PhotonPlayer, Room, RoomOptions, TypedLobby, RaiseEventOptions, FriendInfo and its enums.
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// Photon types kept as plain data; unlike PUN, which lists many cloud regions, CloudRegionCode
/// here offers only us.
/// </summary>
public enum ConnectionState {
	Disconnected,
	Connecting,
	Connected,
	Disconnecting
}

public enum CloudRegionCode {
	us
}

public enum ServerConnection {
	MasterServer,
	GameServer
}

public class PhotonPlayer {
	public string name;
	public string userId;
	public Hashtable customProperties = new Hashtable ();
	public PhotonPlayer (int actorID, string userId) {
		ID = actorID;
		this.userId = userId;
	}

	public int ID { get; internal set; }
}

public class Room {
	public readonly string name;
	public readonly int maxPlayers;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer> ();

	internal Room (string name, int maxPlayers) {
		this.name = name;
		this.maxPlayers = maxPlayers;
	}

	public int playerCount {
		get { return players.Count; }
	}

	internal int NextActorID () {
		int id = 0;
		foreach (PhotonPlayer p in players)
			if (p.ID > id)
				id = p.ID;
		return id + 1;
	}
}

public class RoomOptions {
	public byte maxPlayers;
}

public class TypedLobby {
}

public class RaiseEventOptions {
}

public class FriendInfo {
	public string Name;
	public bool IsOnline;
	public string Room;

	public bool IsInRoom {
		get { return IsOnline && !string.IsNullOrEmpty (Room); }
	}
}
