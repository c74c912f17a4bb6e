/*
 * Holds global game settings that Init reads once from a server JSON node into static fields. Init
 * then passes the same node to the push, tutorial, tournament, rarity-price and advertisement
 * setup, and builds the special-match config last. Most values go through int.Parse on the node's
 * string, so a missing or non-numeric key throws and stops Init partway, leaving later fields
 * unset. Anything that reads these fields must run after Init.
 */
using SimpleJSON;
using UnityEngine;

public static class Config {
	public const int NUM_PLAYERS_IN_LINE_UP = 16;
	public static int coinsWin;
	public static int coinsDraw;
	public static int coinsFlip;
	public static int matchMakingDivision;
	public static int packPrice;
	public static int premiumPackPrice;
	public static bool areDailyRewardsOpen;
	public static string ultimaActualizacion;
	public static SpecialMatchConfig specialMatchConfig;
	public static int mostrarRate;
	public static int diasRate;
	public static int tournamentMinLeague;
	public static int tournamentRegisterPrice;
	public static int percTipsApear;
	/// <summary>
	/// Stays 1 until Init overwrites it.
	/// </summary>
	public static int probabilidadDobleCoins = 1;
	
	public static void Init(JSONNode data) {		
		Config.coinsWin = int.Parse(data["config_coins_win"].Value);
		Config.coinsDraw = int.Parse(data["config_coins_draw"].Value);
		Config.coinsFlip = int.Parse(data["config_coins_flip"].Value);
		Config.packPrice = int.Parse(data["config_pack_price"].Value);
		Config.premiumPackPrice = int.Parse (data ["config_premium_pack_price"].Value);
		Config.mostrarRate = int.Parse (data ["config_account_allow_display"].Value);
		Config.diasRate = int.Parse (data ["config_max_days_without_rate"].Value);
		Config.areDailyRewardsOpen = data ["are_daily_rewards_open"].AsBool;
		Config.matchMakingDivision = int.Parse (data ["config_match_making_division"].Value);
		// The string cast feeds int.Parse the same way as the other keys, so a bad value throws
		// here too.
		Config.probabilidadDobleCoins = int.Parse ((string)data ["config_videos_prob"]);

		// Fixed at 50 and not read from the data.
		percTipsApear = 50;

		PushServiceManager.instance.InitPushes (data);

		ConfigTutorial (data);
		ConfigTournament (data);
		ConfigureRarityPrices (data);
		AdvertisementManager.ConfigAdvertisement(data);

		// If the node compares equal to null, SpecialMatchConfig keeps its built-in defaults.
		specialMatchConfig = new SpecialMatchConfig ( data ["config_special_rules"]);
	}

	private static void ConfigureRarityPrices (JSONNode data) {
		RarityDontDestroy manager = RarityDontDestroy.instance;
		// Keys config_sell_card1 to config_sell_card6 map in order from Pro up to SuperMitica.
		manager.SetPrice (RarityDontDestroy.Types.Pro, data ["config_sell_card1"].AsInt);
		manager.SetPrice (RarityDontDestroy.Types.Star, data ["config_sell_card2"].AsInt);
		manager.SetPrice (RarityDontDestroy.Types.Superstar, data ["config_sell_card3"].AsInt);
		manager.SetPrice (RarityDontDestroy.Types.Legend, data ["config_sell_card4"].AsInt);
		manager.SetPrice (RarityDontDestroy.Types.Mitica, data ["config_sell_card5"].AsInt);
		manager.SetPrice (RarityDontDestroy.Types.SuperMitica, data ["config_sell_card6"].AsInt);
	}

	private static void ConfigTutorial (JSONNode data) {
		// If the key is absent, the tutorial state is left as it is.
		if(data["config_tutorial_active"] == null){
			return;
		}

		// A value of 1 keeps the tutorial active, and any other number marks it finished; for
		// example "0" leads to SetHasTutorialFinish.
		if(int.Parse(data["config_tutorial_active"].Value) == 1){
			return;
		}

		User.instance.SetHasTutorialFinish();
	}

	private static void ConfigTournament (JSONNode data) {
		tournamentRegisterPrice = int.Parse(data["config_tournament_price"].Value);
		tournamentMinLeague = int.Parse(data["config_tournament_minLeague"].Value);
		// There are three reward slots, and each stored int is cast to RewardTypes.
		Tournament.AddReward((RewardTypes)data["config_tournament_type_rewards_1"].AsInt, data["config_tournament_rewards_1"].AsInt);
		Tournament.AddReward((RewardTypes)data["config_tournament_type_rewards_2"].AsInt, data["config_tournament_rewards_2"].AsInt);
		Tournament.AddReward((RewardTypes)data["config_tournament_type_rewards_3"].AsInt, data["config_tournament_rewards_3"].AsInt);
	}

}
