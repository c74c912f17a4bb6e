/*
 * Drives the daily missions feature against a fake game server. Each test seeds `GameServerHost`
 * missions, logs in with `TestGame`, then checks the rewards overlay, the user data, analytics
 * hits and server requests. Waits on server replies go through `EngineHost.RunUntil`, and its
 * result is asserted so a timeout fails the test. The last two tests exercise the rewarded video
 * wrapper on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FyberPlugin;
using GameServer;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests {
	static DailyRewardOverlayController Overlay { get { return DailyRewardOverlayController.instance; } }

	/// <summary>
	/// Returns the latest analytics hit whose "action" parameter equals the given action; Last
	/// throws when none was sent, which fails the test.
	/// </summary>
	static GoogleAnalyticsV3.Hit Hit (string action) {
		return GoogleAnalyticsV3.Hits.Last (h => h.Parameters.GetValueOrDefault ("action") == action);
	}

	[Fact]
	public void NewSetOpensTheOverlayWithItsMissionRows () {
		TestGame.Reset ();
		TestGame.Login ();
		// With the server's default missions, login alone opens the overlay on the missions list.
		Assert.True (Overlay.MisionesBlock.activeInHierarchy);
		ItemListadoMisiones row = Overlay.mision2;
		Assert.Equal ("MISSION 2: <color='#ffffffaa'>SCORE 20 POINTS </color>", row.txTitulo.text);
		Assert.Equal (new[] { true, true, false }, row.stars.Select (s => s.activeSelf));
		Assert.Equal ("<color='#ffffffaa'>0</color>/20", row.txProgreso.text);
		Assert.Equal ("REWARD: <color='#ffffffaa'>80 COINS</color>", row.txReward.text);
		Assert.Equal (MELTANIAUtil.GetColorPrincipalTeam (User.instance.team), row.background.color);
		// The overall reward line joins the set's coin reward with the name of card 17. The
		// collect test expects the same 130 coins and one copy of card 17.
		Assert.Equal ("130 COINS + " + CardRepository.Instance.GetCardData (17).Name, Overlay.txRewardText.text);
		Assert.True (Overlay.goRewardsFull.activeSelf);
	}

	[Fact]
	public void ReplaceSlotPlaysTheVideoThenReplacesTheNthUnfinishedMission () {
		GameServerHost server = TestGame.Reset ();
		// Completing the first mission leaves two unfinished ones, so the replace view lists
		// mission 2 in its first row and hides its third row.
		server.missions[0].quantity = server.missions[0].quantityRequired;
		TestGame.Login ();
		Overlay.ShowReemplazar ();
		Assert.StartsWith ("MISSION 2:", Overlay.mision1Reemplazar.txTitulo.text);
		Assert.False (Overlay.mision3Reemplazar.gameObject.activeSelf);

		// Slot 0 of the replace view is the first unfinished mission. That is missions[1], type 9
		// before replacement, not the completed missions[0].
		Overlay.ReplaceSlot (0);
		// Done once the client's second mission is no longer type 9, meaning the replacement has
		// arrived; the completed first mission keeps type 1.
		Assert.True (EngineHost.RunUntil (() => User.instance.dailyRewardsData.missions[1].type != 9, 5f));
		Assert.Equal (server.missions.Select (m => m.type), User.instance.dailyRewardsData.missions.Select (m => m.type));
		Assert.Equal (1, User.instance.dailyRewardsData.missions[0].type);
		// The label begins with the replaced type 9.
		Assert.Equal ("9-2", Hit ("Replace_Mission_Video").Parameters["label"]);
		Assert.True (Overlay.MisionesBlock.activeInHierarchy);
	}

	[Fact]
	public void CollectScreenPaysTheRewardThenCountsDownToTheNextSet () {
		GameServerHost server = TestGame.Reset ();
		foreach (ServerMission m in server.missions) m.quantity = m.quantityRequired;
		// The next set is 2 hours and 30 seconds away; the waiting screen later shows "2h 00m", so
		// the extra seconds do not appear.
		server.nextDay = ServerClock.Now + 2 * 60 * 60 + 30;
		TestGame.Login ();
		Assert.True (Overlay.RecogerBlock.activeInHierarchy);
		// With every mission finished, login lands on the collect screen with no close button, and
		// the home header shows its notice mark.
		Assert.False (Overlay.btnClose.activeSelf);
		Assert.True (UserHeaderInfo.instance.dailyRewardsAviso.activeSelf);

		Overlay.GetReward ();
		// 500 coins before collecting plus the 130 coin reward gives 630, and the header text must
		// follow.
		Assert.True (EngineHost.RunUntil (() => User.instance.coins != 500, 5f));
		Assert.Equal (630, User.instance.coins);
		Assert.Equal ("630", UserHeaderInfo.instance.txCoins.text);
		Assert.Equal (1, User.instance.GetCard (17).copies);
		Assert.Equal ("2", Hit ("Get_Prize_Missions").Parameters["label"]);
		Assert.False (UserHeaderInfo.instance.dailyRewardsAviso.activeSelf);

		UnityEngine.Object.FindObjectOfType<DailyRewardsHomeButton> ().OpenRewardsOverlay ();
		Assert.True (Overlay.WaitingBlock.activeInHierarchy);
		Assert.Equal ("2h 00m", Overlay.txTiempoRestanteEspera.text);

		// Moving both the server's and the client's next-day time to now makes the waiting screen
		// fetch a new set, with exactly one extra getData request.
		server.nextDay = ServerClock.Now;
		User.instance.dailyRewardsData.nextDay = DateTime.Now;
		int asked = server.requests.Count (r => r.family == "DailyRewards" && r.command == "getData");
		Assert.True (EngineHost.RunUntil (() => Overlay.MisionesBlock.activeInHierarchy, 5f));
		Assert.Equal (3, User.instance.dailyRewardsData.missions.Count);
		Assert.Equal (asked + 1, server.requests.Count (r => r.family == "DailyRewards" && r.command == "getData"));
	}

	[Fact]
	public void OverlayOpensByItselfOnlyForNewsAndShowsAFinishedMissionOnce () {
		GameServerHost server = TestGame.Reset ();
		// firstTime is cleared on every mission, so login has no news and the overlay stays
		// closed.
		foreach (ServerMission m in server.missions) m.firstTime = false;
		server.missions[0].quantity = 1;
		TestGame.Login ();
		Assert.False (Overlay.gameObject.activeSelf);

		// A 6-3 win finishes mission 1 from quantity 1, and the metrics call reports it under
		// label "1-1".
		User.instance.dailyRewardsData.ProgressMissions (new DailyRewardsManager.MatchStatisticsForRewards { localScore = 6, awayScore = 3 });
		User.instance.dailyRewardsData.SendMetricsOnCompletedMissions ();
		Assert.Equal ("1-1", Hit ("Mission_Finished").Parameters["label"]);
		// Reloading Home shows the finished screen for mission 1. Opening the overlay again from
		// the home button shows the list with that mission ticked instead.
		SceneManager.LoadScene ("Home");
		EngineHost.Frame ();
		Assert.True (Overlay.Finished1Block.activeInHierarchy);

		Overlay.Hide ();
		UnityEngine.Object.FindObjectOfType<DailyRewardsHomeButton> ().OpenRewardsOverlay ();
		Assert.True (Overlay.MisionesBlock.activeInHierarchy);
		Assert.True (Overlay.mision1.tickCompletado.activeSelf);
	}

	// Three matches: a win 5-3 with one double flip, a draw 4-4 with two, a win 6-2 with a triple flip.
	[Theory]
	[InlineData (1, 2)]
	[InlineData (4, 1)]
	[InlineData (6, 0)]
	[InlineData (9, 15)]
	[InlineData (12, 6)]
	[InlineData (13, 3)]
	[InlineData (15, 0)]
	public void MatchesProgressMissionsByType (int type, int expected) {
		// quantity_required is 99, so none of the expected counts reaches it. For example, type 9
		// expects 15, equal to the local scores 5 + 4 + 6.
		DailyRewardMission m = new DailyRewardMission (JSON.Parse ("{\"type\":" + type + ",\"quantity_required\":99,\"reward\":{\"type\":1}}"));
		// ProgressMission is called directly on the given mission, with null passed to the
		// manager's constructor.
		DailyRewardsManager data = new DailyRewardsManager (null);
		data.ProgressMission (m, new DailyRewardsManager.MatchStatisticsForRewards { localScore = 5, awayScore = 3, doubleFlips = 1 });
		data.ProgressMission (m, new DailyRewardsManager.MatchStatisticsForRewards { localScore = 4, awayScore = 4, doubleFlips = 2 });
		data.ProgressMission (m, new DailyRewardsManager.MatchStatisticsForRewards { localScore = 6, awayScore = 2, tripleFlips = 1 });
		Assert.Equal (expected, m.quantity);
	}

	[Fact]
	public void RewardedVideoRunsItsCallbackOnceAndOnlyForAReceivedAd () {
		TestGame.Reset ();
		SceneManager.LoadScene ("Loading");
		EngineHost.Frame ();
		int calls = 0;
		// Showing before any request must not run the callback.
		FyberPRINOTRA.instance.ShowVideo (() => calls++);
		Assert.Equal (0, calls);
		FyberPRINOTRA.instance.RequestVideo ();
		// After one request, two shows run the callback once: only the first show uses the
		// received ad.
		FyberPRINOTRA.instance.ShowVideo (() => calls++);
		FyberPRINOTRA.instance.ShowVideo (() => calls++);
		Assert.Equal (1, calls);

		Ad seen = null;
		Action<Ad> keep = ad => seen = ad;
		// Captures the next requested ad through the static AdAvailable event and starts it
		// outside ShowVideo; a later ShowVideo must not run the callback for it. The handler is
		// removed at once so it does not stay on the static event.
		FyberCallback.AdAvailable += keep;
		FyberPRINOTRA.instance.RequestVideo ();
		FyberCallback.AdAvailable -= keep;
		seen.Start ();
		FyberPRINOTRA.instance.ShowVideo (() => calls++);
		Assert.Equal (1, calls);
	}

	[Fact]
	public void VideoPruebaPlaysAnAdReceivedDuringAnEarlierEnable () {
		TestGame.Reset ();
		SceneManager.LoadScene ("Loading");
		EngineHost.Frame ();
		int played = 0;
		Action<AdResult> finished = r => played++;
		// AdFinished is static, so the handler is removed in finally even when an assertion
		// throws.
		FyberCallback.AdFinished += finished;
		try {
			GameObject g = new GameObject ("videoPrueba");
			g.AddComponent<videoPrueba> ();
			FyberPRINOTRA.instance.RequestVideo ();
			Assert.Equal (0, played);
			// Disabling and enabling the object again makes videoPrueba play the ad that arrived
			// while it was first enabled, once, and not at the request itself.
			g.SetActive (false);
			g.SetActive (true);
			Assert.Equal (1, played);
		} finally {
			FyberCallback.AdFinished -= finished;
		}
	}
}
