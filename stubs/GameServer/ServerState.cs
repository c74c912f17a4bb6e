// Stand-in for the game's backend: the data the server keeps (the player, missions, friends, requests).
using System;
using System.Collections.Generic;

namespace GameServer {

	public class ServerUser {
		public int id = 1001;
		public string idFB = "";
		public string name = "Player";
		public string email = "";
		public string pais = "ES";
		public int team = 5;
		public int league = 18;
		public int legendRank;
		public int coins = 500;
		public long registerDate = ServerClock.Now - 5 * ServerClock.Day;
		public long seasonStart = ServerClock.Now - 3 * ServerClock.Day;
		public long seasonEnd = ServerClock.Now + 11 * ServerClock.Day;
		public long seasonNext = ServerClock.Now + 12 * ServerClock.Day;
		public bool freeTournament = true;
		public string deviceToken = "";
		// card id -> copies owned
		public Dictionary<int, int> collection = new Dictionary<int, int> {
			{ 1, 2 }, { 2, 1 }, { 3, 1 }, { 4, 3 }, { 5, 1 }, { 6, 1 }, { 7, 2 }, { 8, 1 },
			{ 13, 1 }, { 14, 2 }, { 15, 1 }, { 16, 1 }, { 22, 1 }
		};
	}

	// rewardType as the game's RewardTypes: 1 coins, 2 a player card (rewardPlayer).
	public class ServerMission {
		public int id;
		public int type;
		public int level = 1;
		public int quantity;
		public int quantityRequired = 1;
		public bool special;
		public bool firstTime = true;
		public int rewardType = 1;
		public int rewardQuantity;
		public int rewardPlayer = -1;

		public bool Completed {
			get { return quantity >= quantityRequired; }
		}

		public ServerMission Copy () {
			return (ServerMission)MemberwiseClone();
		}
	}

	public class ReceivedRequest {
		public string family;
		public string command;
		public Dictionary<string, string> form;
	}

	public static class ServerClock {
		public const long Day = 24 * 60 * 60;

		public static long Now {
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}
	}
}
