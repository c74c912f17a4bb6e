/// <summary>
/// Reward kinds as the server sends them (config_tournament_type_rewards_N, mission rewards).
/// </summary>
public enum RewardTypes {
	Coins = 1,
	Player = 2
}
