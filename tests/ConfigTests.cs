/*
 * Checks what the login reply configures and what analytics and crash reporting record. The login
 * tests edit the server host's config first, log in, and then read the values back from Config,
 * Tournament, the rarity prices, the special-match rules and the user. The analytics tests count
 * recorded hits by action while frames advance. The last test checks that an error report keeps
 * the caller's stack.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric.Crashlytics;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

public class ConfigTests {
	/// <summary>
	/// Keeps only hits of type event whose action matches, in the order they were recorded.
	/// </summary>
	static IEnumerable<GoogleAnalyticsV3.Hit> Events (string action) {
		return GoogleAnalyticsV3.Hits.Where (h => h.Type == "event" && h.Parameters["action"] == action);
	}

	/// <summary>
	/// Each frame advances one second, so n frames pass n simulated seconds.
	/// </summary>
	static void Seconds (int n) {
		for (int i = 0; i < n; i++) EngineHost.Frame (1f);
	}

	[Fact]
	public void LoginReplyConfiguresTheGame () {
		GameServerHost server = TestGame.Reset ();
		// Each value is distinct, so the special-match asserts below can tell which field each one
		// reached: 9, 3, 5, 1 and 17, plus probability 0.25.
		server.config["config_special_rules"] = new Dictionary<string, object> {
			{ "fast_match", new Dictionary<string, object> { { "min_division", 17 }, { "probability", 0.25 }, { "turn_time", 9 } } },
			{ "block_match", new Dictionary<string, object> { { "affected_cells_max", 3 } } },
			{ "bonus_match", new Dictionary<string, object> { { "affected_cells_max", 5 }, { "max_bonus", 1 } } }
		};
		TestGame.Login ();
		Assert.Equal (new[] { 30, 15, 2, 300, 900, 1, 3, 2, 30 }, new[] { Config.coinsWin, Config.coinsDraw, Config.coinsFlip,
			Config.packPrice, Config.premiumPackPrice, Config.mostrarRate, Config.diasRate, Config.matchMakingDivision, Config.probabilidadDobleCoins });
		Assert.True (Config.areDailyRewardsOpen);
		Assert.True (User.instance.hasTutorialFinish);
		Assert.Equal (new[] { 100, 15 }, new[] { Config.tournamentRegisterPrice, Config.tournamentMinLeague });
		// Only the last three tournament rewards are compared.
		Assert.Equal (new[] { 500, 250, 100 }, Tournament.rewards.Skip (Tournament.rewards.Count - 3).Select (r => r.Value));
		Assert.Equal (new[] { 5, 15, 40, 100, 250, 500 }, RarityDontDestroy.instance.precios);
		Assert.Equal (40, AdvertisementManager.config["config_sell_card3"].AsInt);
		SpecialMatchConfig special = Config.specialMatchConfig;
		Assert.Equal (new[] { 9, 3, 5, 1, 17 }, new[] { special.fastMatchTurnTime, special.blockMatchaffectedCellsMax,
			special.bonusMatchaffectedCellsMax, special.bonusMatchMaxBonus, special.fastMatchData.minDivision });
		Assert.Equal (0.25f, special.fastMatchData.probability);
		Assert.Equal (NPBinding.NotificationService.DeviceToken, User.instance.deviceToken);
	}

	/// <summary>
	/// A value of 1 or a missing key leaves the tutorial unfinished; only 0 marks it finished.
	/// </summary>
	[Theory]
	[InlineData (1, false)]
	[InlineData (0, true)]
	[InlineData (null, false)]
	public void TutorialIsMarkedFinishedUnlessActiveAndMissingRulesKeepDefaults (object tutorialActive, bool finished) {
		GameServerHost server = TestGame.Reset ();
		server.config.Remove ("config_special_rules");
		if (tutorialActive == null) server.config.Remove ("config_tutorial_active");
		else server.config["config_tutorial_active"] = tutorialActive;
		TestGame.Login ();
		Assert.Equal (finished, User.instance.hasTutorialFinish);
		SpecialMatchConfig special = Config.specialMatchConfig;
		// With config_special_rules removed, these defaults stay: turn time 12, block cells 2,
		// bonus cells 4 and max bonus 2.
		Assert.Equal (new[] { 12, 2, 4, 2 }, new[] { special.fastMatchTurnTime, special.blockMatchaffectedCellsMax,
			special.bonusMatchaffectedCellsMax, special.bonusMatchMaxBonus });
	}

	[Fact]
	public void AnalyticsHitsCarryTheirFieldsAndTimedEventsAreSentOncePerInstall () {
		TestGame.Reset ();
		TestGame.Login ();
		// Last is used because more than one Mission_Appear hit may be recorded after login.
		GoogleAnalyticsV3.Hit appear = Events ("Mission_Appear").Last ();
		Assert.Equal ("Missions", appear.Parameters["category"]);
		Assert.Equal ("4-2-2", appear.Parameters["label"]);
		Assert.Equal (User.instance.collection.Count.ToString (), appear.Parameters["cm4"]);

		// 181 seconds passes both the 60 and the 180 second marks.
		Seconds (181);
		GoogleAnalyticsV3.Hit sixty = Events ("60_secs_ingame").Single ();
		Assert.Equal (new[] { "Onboarding", "", "0", "1001" }, new[] { sixty.Parameters["category"], sixty.Parameters["label"], sixty.Parameters["value"], sixty.Parameters["uid"] });
		Assert.Single (Events ("180_secs_ingame"));

		// A second AnalyticsPRINOTRA stands for the next launch. After another 181 seconds each
		// timed event is still recorded only once, so the first sends are remembered beyond the
		// instance.
		new GameObject ("NextLaunch").AddComponent<AnalyticsPRINOTRA> ();
		Seconds (181);
		Assert.Single (Events ("60_secs_ingame"));
		Assert.Single (Events ("180_secs_ingame"));
	}

	[Fact]
	public void PurchaseLogsTransactionAndItemAtSeventyPercent () {
		TestGame.Reset ();
		SceneManager.LoadScene ("Loading");
		// A price of 10 for 2 units logs revenue 7, which is 70 percent of 10, and an item price
		// of 3.5, which is the 7 split over the quantity of 2. The last two hits are the
		// transaction and its item.
		AnalyticsPRINOTRA.product_buyed ("T-1", "pack_gold", 10f, 2, "EUR", Payments.TypeProduct.Pack);
		GoogleAnalyticsV3.Hit[] hits = GoogleAnalyticsV3.Hits.Skip (GoogleAnalyticsV3.Hits.Count - 2).ToArray ();
		Assert.Equal (new[] { "transaction", "item" }, hits.Select (h => h.Type));
		Assert.Equal (7.0, double.Parse (hits[0].Parameters["revenue"], System.Globalization.CultureInfo.InvariantCulture), 3);
		Assert.Equal (3.5, double.Parse (hits[1].Parameters["price"], System.Globalization.CultureInfo.InvariantCulture), 3);
		Assert.Equal (new[] { "T-1", "T-1", "Packs", "2" }, new[] { hits[0].Parameters["transactionID"], hits[1].Parameters["transactionID"], hits[1].Parameters["category"], hits[1].Parameters["quantity"] });
	}

	[Fact]
	public void ErrorReportReachesCrashlyticsWithItsStackTrace () {
		TestGame.Reset ();
		FabricReporting.ReportarError ("LoginError", "no reply");
		Crashlytics.Report report = Crashlytics.Reports.Single ();
		Assert.Equal (new[] { "LoginError", "no reply" }, new[] { report.Name, report.Reason });
		// The trace must name this test method, so it is taken from the caller's stack.
		Assert.Contains (nameof (ErrorReportReachesCrashlyticsWithItsStackTrace), report.StackTrace);
	}
}
