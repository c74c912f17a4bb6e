/*
 * Reads one daily mission and its reward from a JSON node. Completion is computed from the current
 * quantity. GetRecompensaString names the reward card through CardRepository, or shows a coin
 * amount.
 */
using SimpleJSON;

/// <summary>
/// One daily mission as the DailyRewards service sends it; completa follows the progress made
/// locally by ProgressMissions.
/// </summary>
public class DailyRewardMission {

	public class Reward {
		RewardTypes type;
		int quantity;
		int playerId;

		public Reward (JSONNode data) {
			type = (RewardTypes)data["type"].AsInt;
			quantity = data["quantity"].AsInt;
			// A reward without a "player" field gets the empty player id.
			playerId = data["player"] == null ? DailyRewardsManager.EMPTY_PLAYER_ID : data["player"].AsInt;
		}

		public RewardTypes GetTypeReward () {
			return type;
		}

		public int GetQuantity () {
			return quantity;
		}

		public int GetPlayerId () {
			// Only Player rewards report their id; other reward types report the empty id even if
			// the data had one.
			return type == RewardTypes.Player ? playerId : DailyRewardsManager.EMPTY_PLAYER_ID;
		}
	}

	public int id;
	public int type;
	public int level;
	public int quantity;
	public int quantityRequired;
	public bool recienCompleta = false;
	public bool primeraVez;
	public bool isSpecial;
	public Reward reward;

	public bool completa {
		// For example, a quantity of 3 or 4 against 3 required counts as complete.
		get { return quantity >= quantityRequired; }
	}

	public DailyRewardMission (JSONNode data) {
		id = data["id"].AsInt;
		type = data["type"].AsInt;
		level = data["level"].AsInt;
		quantity = data["quantity"].AsInt;
		quantityRequired = data["quantity_required"].AsInt;
		primeraVez = data["first_time"].AsBool;
		isSpecial = data["special"].AsBool;
		reward = new Reward(data["reward"]);
	}

	public int GetPlayerId () {
		return reward.GetPlayerId();
	}

	public string GetRecompensaString () {
		int playerId = GetPlayerId();
		if (playerId != DailyRewardsManager.EMPTY_PLAYER_ID) {
			CardData card = CardRepository.Instance.GetCardData(playerId);
			// A card id not found in the repository gives an empty string.
			return card != null ? card.Name : "";
		}
		// Otherwise the reward is shown as a quantity, e.g. "50 COINS".
		return reward.GetQuantity() + " COINS";
	}
}
