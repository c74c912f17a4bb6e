// Stand-in for the game's backend server: HTTP on 127.0.0.1 answering POST /<family>/<command> from in-memory state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer {

	public class GameServerHost {
		public int Port { get; private set; }

		public ServerUser user = new ServerUser();
		public Dictionary<string, object> config = DefaultConfig();

		public List<ServerMission> missions;
		// The missions a new daily set and a replacement are drawn from.
		public List<ServerMission> missionPool = DefaultMissionPool();
		// Unix seconds: when the next daily set comes, and when a mission may be replaced again.
		public long nextDay = ServerClock.Now + ServerClock.Day;
		public long nextReplace = ServerClock.Now;
		public long replaceWaitSeconds = 4 * 60 * 60;
		int nextMissionId = 1;

		// Facebook id -> division, for the friends who play the game.
		public Dictionary<string, int> friendDivisions = new Dictionary<string, int>();
		// card id -> rarity; read from Resources/cards.json beside the program when there is one.
		public Dictionary<int, int> cardRarity = new Dictionary<int, int>();
		public List<string> matchRequests = new List<string>();
		public List<ReceivedRequest> requests = new List<ReceivedRequest>();
		public Random random = new Random();

		HttpListener listener;

		// Port 0 picks a free one.
		public GameServerHost (int port) {
			Port = port != 0 ? port : FreePort();
			missions = missionPool.Take(3).Select(NewMission).ToList();
			string cards = Path.Combine(AppContext.BaseDirectory, "Resources", "cards.json");
			if (File.Exists(cards)) {
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(cards))) {
					foreach (JsonElement c in doc.RootElement.GetProperty("cards").EnumerateArray())
						cardRarity[c.GetProperty("id").GetInt32()] = c.GetProperty("rarity").GetInt32();
				}
			}
		}

		static int FreePort () {
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Start () {
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			Task.Run(Loop);
		}

		public void Stop () {
			if (listener == null) return;
			listener.Close();
			listener = null;
		}

		async Task Loop () {
			HttpListener l = listener;
			while (l.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = await l.GetContextAsync();
				} catch (Exception) {
					return;
				}
				Answer(ctx);
			}
		}

		void Answer (HttpListenerContext ctx) {
			string[] parts = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, object> reply = null;
			if (ctx.Request.HttpMethod == "POST" && parts.Length == 2) {
				ReceivedRequest r = new ReceivedRequest { family = parts[0], command = parts[1], form = ParseForm(body) };
				lock (this) {
					requests.Add(r);
					try {
						reply = Handle(r.family + "/" + r.command, r.form);
					} catch (Exception e) {
						ctx.Response.StatusCode = 500;
						reply = Fail(e.Message);
					}
				}
			}
			if (reply == null) {
				ctx.Response.StatusCode = 404;
				reply = Fail("no such service");
			}
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			ctx.Response.ContentType = "application/json";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		static Dictionary<string, string> ParseForm (string body) {
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				string[] kv = pair.Split('=', 2);
				form[Decode(kv[0])] = kv.Length > 1 ? Decode(kv[1]) : "";
			}
			return form;
		}

		static string Decode (string s) {
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		static int Int (Dictionary<string, string> form, string key) {
			string v;
			int n;
			return form.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : 0;
		}

		static string Str (Dictionary<string, string> form, string key) {
			string v;
			return form.TryGetValue(key, out v) ? v : "";
		}

		static Dictionary<string, object> Ok () {
			return new Dictionary<string, object> { { "status", 1 } };
		}

		static Dictionary<string, object> Fail (string error) {
			return new Dictionary<string, object> { { "status", 0 }, { "error", error } };
		}

		Dictionary<string, object> Handle (string route, Dictionary<string, string> f) {
			switch (route) {
				case "User/login": return Login();
				case "User/vincularFB": return LinkFacebook(f);
				case "User/completeRegisterFB": return LinkFacebook(f);
				case "User/storeDeviceToken": return StoreDeviceToken(f);
				case "User/videoSeen": return VideoSeen(f);
				case "Friends/sendMatchRequest": return MatchRequest(f);
				case "Friends/getDivision": return FriendsDivision(f);
				case "Match/finish": return FinishMatch(f);
				case "DailyRewards/getData": return DailyRewardsReply();
				case "DailyRewards/replace": return ReplaceMission(f);
				case "DailyRewards/getReward": return GetReward();
				case "Coleccion/destroyCard": return DestroyCard(f);
				case "Coleccion/destroyRepeatedCards": return DestroyRepeatedCards();
				case "Coleccion/getBonusCard": return BonusCard();
			}
			return null;
		}

		Dictionary<string, object> UserJson () {
			return new Dictionary<string, object> {
				{ "id", user.id }, { "idFB", user.idFB }, { "name", user.name }, { "pais", user.pais },
				{ "team", user.team }, { "league", user.league }, { "legend_rank", user.legendRank }, { "coins", user.coins },
				{ "register_date", user.registerDate }, { "season_start", user.seasonStart },
				{ "season_end", user.seasonEnd }, { "season_next", user.seasonNext },
				{ "free_tournament", user.freeTournament }, { "device_token", user.deviceToken },
				{ "collection", user.collection.Select(c => new Dictionary<string, object> { { "id", c.Key }, { "copies", c.Value } }).ToList() }
			};
		}

		Dictionary<string, object> Login () {
			Dictionary<string, object> r = Ok();
			r["User"] = UserJson();
			r["Config"] = config;
			r["DailyRewards"] = DailyRewardsPart();
			return r;
		}

		Dictionary<string, object> LinkFacebook (Dictionary<string, string> f) {
			string idFB = Str(f, "idFB");
			if (idFB == "" || (user.idFB != "" && user.idFB != idFB))
				return Fail("this game account is linked to another Facebook account");
			user.idFB = idFB;
			if (Str(f, "name") != "") user.name = Str(f, "name");
			user.email = Str(f, "email");
			Dictionary<string, object> r = Ok();
			r["User"] = UserJson();
			return r;
		}

		Dictionary<string, object> StoreDeviceToken (Dictionary<string, string> f) {
			user.deviceToken = Str(f, "token");
			Dictionary<string, object> r = Ok();
			r["User"] = UserJson();
			return r;
		}

		Dictionary<string, object> VideoSeen (Dictionary<string, string> f) {
			user.coins += Int(f, "coins");
			Dictionary<string, object> r = Ok();
			r["coins"] = user.coins;
			return r;
		}

		Dictionary<string, object> MatchRequest (Dictionary<string, string> f) {
			matchRequests.Add(Str(f, "idFB"));
			return Ok();
		}

		Dictionary<string, object> FriendsDivision (Dictionary<string, string> f) {
			List<object> friends = new List<object>();
			foreach (string id in Str(f, "ids").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				int division;
				if (friendDivisions.TryGetValue(id, out division))
					friends.Add(new Dictionary<string, object> { { "idFB", id }, { "division", division } });
			}
			Dictionary<string, object> r = Ok();
			r["friends"] = friends;
			return r;
		}

		int ConfigInt (string key) {
			object v;
			return config.TryGetValue(key, out v) ? Convert.ToInt32(v) : 0;
		}

		Dictionary<string, object> FinishMatch (Dictionary<string, string> f) {
			int result = Int(f, "result");
			int won = (result > 0 ? ConfigInt("config_coins_win") : result == 0 ? ConfigInt("config_coins_draw") : 0)
				+ Int(f, "score") * ConfigInt("config_coins_flip");
			user.coins += won;
			foreach (ServerMission m in missions) {
				if (!m.Completed) Progress(m, f);
			}
			Dictionary<string, object> r = Ok();
			r["coins"] = user.coins;
			r["coins_won"] = won;
			return r;
		}

		// The mission types as the game counts them (DailyRewardsManager.ProgressMission).
		static void Progress (ServerMission m, Dictionary<string, string> f) {
			bool win = Int(f, "result") > 0, draw = Int(f, "result") == 0;
			bool friend = Int(f, "friend") == 1, tournament = Int(f, "tournament") == 1;
			int score = Int(f, "score");
			switch (m.type) {
				case 1: if (win) m.quantity++; break;
				case 2: if (win && friend) m.quantity++; break;
				case 3: if (win && tournament) m.quantity++; break;
				case 4: m.quantity = win ? m.quantity + 1 : 0; break;
				case 5: if (draw) m.quantity++; break;
				case 6: m.quantity = draw ? m.quantity + 1 : 0; break;
				case 7: if (tournament) m.quantity++; break;
				case 8: if (win && Int(f, "last_round") == 1) m.quantity++; break;
				case 9: m.quantity += score; break;
				case 10: if (friend) m.quantity += score; break;
				case 11: if (tournament) m.quantity += score; break;
				case 12: m.quantity = score; break;
				case 13: m.quantity += Int(f, "double_flips"); break;
				case 14: m.quantity += Int(f, "triple_flips"); break;
				case 15: m.quantity = Int(f, "double_flips"); break;
			}
		}

		ServerMission NewMission (ServerMission template) {
			ServerMission m = template.Copy();
			m.id = nextMissionId++;
			m.quantity = 0;
			m.firstTime = true;
			return m;
		}

		Dictionary<string, object> DailyRewardsPart () {
			if (ServerClock.Now >= nextDay) {
				missions = missionPool.OrderBy(m => random.Next()).Take(3).Select(NewMission).ToList();
				nextDay = ServerClock.Now + ServerClock.Day;
			}
			List<object> list = new List<object>();
			foreach (ServerMission m in missions) {
				list.Add(new Dictionary<string, object> {
					{ "id", m.id }, { "type", m.type }, { "level", m.level }, { "quantity", m.quantity },
					{ "quantity_required", m.quantityRequired }, { "first_time", m.firstTime }, { "special", m.special },
					{ "reward", new Dictionary<string, object> { { "type", m.rewardType }, { "quantity", m.rewardQuantity }, { "player", m.rewardPlayer } } }
				});
				m.firstTime = false;
			}
			return new Dictionary<string, object> {
				{ "missions", list },
				{ "next_day", Math.Max(0, nextDay - ServerClock.Now) },
				{ "next_replace", Math.Max(0, nextReplace - ServerClock.Now) }
			};
		}

		Dictionary<string, object> DailyRewardsReply () {
			Dictionary<string, object> r = Ok();
			foreach (KeyValuePair<string, object> p in DailyRewardsPart()) r[p.Key] = p.Value;
			return r;
		}

		Dictionary<string, object> ReplaceMission (Dictionary<string, string> f) {
			int index = missions.FindIndex(m => m.id == Int(f, "id"));
			if (index < 0 || missions[index].Completed)
				return Fail("no such mission in progress");
			if (ServerClock.Now < nextReplace)
				return Fail("a mission was replaced too recently");
			List<ServerMission> spare = missionPool.Where(p => !missions.Any(m => m.type == p.type && m.level == p.level)).ToList();
			if (spare.Count == 0)
				return Fail("no other mission to give");
			missions[index] = NewMission(spare[random.Next(spare.Count)]);
			nextReplace = ServerClock.Now + replaceWaitSeconds;
			return DailyRewardsReply();
		}

		Dictionary<string, object> GetReward () {
			if (missions.Count == 0 || !missions.All(m => m.Completed))
				return Fail("the missions are not completed");
			foreach (ServerMission m in missions) {
				if (m.rewardType == 1) user.coins += m.rewardQuantity;
			}
			ServerMission withCard = missions.FirstOrDefault(m => m.rewardType == 2 && m.rewardPlayer > 0);
			if (withCard != null) AddCard(withCard.rewardPlayer);
			missions = new List<ServerMission>();
			return DailyRewardsReply();
		}

		void AddCard (int cardId) {
			int copies;
			user.collection.TryGetValue(cardId, out copies);
			user.collection[cardId] = copies + 1;
		}

		int SellPrice (int cardId) {
			int rarity;
			return ConfigInt("config_sell_card" + (cardRarity.TryGetValue(cardId, out rarity) ? rarity : 1));
		}

		static Dictionary<string, object> CollectionReply (int status, string key, int value) {
			return new Dictionary<string, object> {
				{ "status", status },
				{ "Coleccion", new Dictionary<string, object> { { key, value } } }
			};
		}

		Dictionary<string, object> DestroyCard (Dictionary<string, string> f) {
			int cardId = Int(f, "players");
			int copies;
			if (!user.collection.TryGetValue(cardId, out copies))
				return CollectionReply(0, "coins", 0);
			if (copies > 1) user.collection[cardId] = copies - 1;
			else user.collection.Remove(cardId);
			int price = SellPrice(cardId);
			user.coins += price;
			return CollectionReply(1, "coins", price);
		}

		Dictionary<string, object> DestroyRepeatedCards () {
			int earned = 0;
			foreach (int cardId in user.collection.Keys.ToList()) {
				earned += (user.collection[cardId] - 1) * SellPrice(cardId);
				user.collection[cardId] = 1;
			}
			user.coins += earned;
			return CollectionReply(1, "coins", earned);
		}

		// A card the player already owns is not given again: the reply then names player -1.
		Dictionary<string, object> BonusCard () {
			if (cardRarity.Count == 0)
				return Fail("no card list");
			List<int> ids = cardRarity.Keys.ToList();
			int cardId = ids[random.Next(ids.Count)];
			if (user.collection.ContainsKey(cardId))
				return CollectionReply(1, "player", -1);
			AddCard(cardId);
			return CollectionReply(1, "player", cardId);
		}

		static Dictionary<string, object> DefaultConfig () {
			Dictionary<string, object> c = new Dictionary<string, object> {
				{ "config_coins_win", 30 }, { "config_coins_draw", 15 }, { "config_coins_flip", 2 },
				{ "config_pack_price", 300 }, { "config_premium_pack_price", 900 },
				{ "config_account_allow_display", 1 }, { "config_max_days_without_rate", 3 },
				{ "are_daily_rewards_open", true }, { "config_match_making_division", 2 },
				{ "config_videos_prob", 30 }, { "config_localPushes_general", 1 },
				{ "config_tutorial_active", 0 },
				{ "config_tournament_price", 100 }, { "config_tournament_minLeague", 15 },
				{ "config_tournament_type_rewards_1", 1 }, { "config_tournament_rewards_1", 500 },
				{ "config_tournament_type_rewards_2", 1 }, { "config_tournament_rewards_2", 250 },
				{ "config_tournament_type_rewards_3", 1 }, { "config_tournament_rewards_3", 100 },
				{ "config_sell_card1", 5 }, { "config_sell_card2", 15 }, { "config_sell_card3", 40 },
				{ "config_sell_card4", 100 }, { "config_sell_card5", 250 }, { "config_sell_card6", 500 },
				{ "config_special_rules", new Dictionary<string, object> {
					{ "fast_match", new Dictionary<string, object> { { "min_division", 18 }, { "probability", 0.15 }, { "turn_time", 12 } } },
					{ "block_match", new Dictionary<string, object> { { "min_division", 16 }, { "probability", 0.15 }, { "affected_cells_max", 2 } } },
					{ "bonus_match", new Dictionary<string, object> { { "min_division", 14 }, { "probability", 0.15 }, { "affected_cells_max", 4 }, { "max_bonus", 2 } } },
					{ "chain_match", new Dictionary<string, object> { { "min_division", 10 }, { "probability", 0.1 } } }
				} }
			};
			for (int i = 1; i <= 15; i++) c["config_localPushes_" + i] = 1;
			return c;
		}

		static List<ServerMission> DefaultMissionPool () {
			return new List<ServerMission> {
				new ServerMission { type = 1, level = 1, quantityRequired = 2, rewardQuantity = 50 },
				new ServerMission { type = 9, level = 2, quantityRequired = 20, rewardQuantity = 80 },
				new ServerMission { type = 4, level = 2, quantityRequired = 2, rewardType = 2, rewardQuantity = 1, rewardPlayer = 17 },
				new ServerMission { type = 5, level = 1, quantityRequired = 1, rewardQuantity = 40 },
				new ServerMission { type = 13, level = 2, quantityRequired = 2, rewardQuantity = 60 },
				new ServerMission { type = 2, level = 1, quantityRequired = 1, rewardQuantity = 70 },
				new ServerMission { type = 7, level = 2, quantityRequired = 1, rewardQuantity = 100 },
				new ServerMission { type = 12, level = 3, quantityRequired = 8, rewardType = 2, rewardQuantity = 1, rewardPlayer = 23 },
				new ServerMission { type = 14, level = 3, quantityRequired = 1, rewardQuantity = 150 }
			};
		}
	}
}
