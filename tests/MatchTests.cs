/*
 * Plays matches against the bot, or against a friend whose side the test acts out through
 * PhotonNetwork. It checks placement, captures, turns, court colours and borders, special rules,
 * the final result and the events the client sends. A friend match runs in a fixed order: Reset,
 * then EnterFriendMatch to log in, connect and accept the friend's room, then FriendSetup to
 * deliver the friend's setup, after which UserPlays and FriendPlays take turns. Bot matches
 * instead load the Game scene and wait for the start. Outbox holds what the client sent, and Sent
 * counts it by event code.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests {
	/// <summary>
	/// Both are read fresh on each use, since they stay null until the match scene has made its
	/// managers.
	/// </summary>
	static GameManager gm { get { return GameManager.instance; } }
	static BoardManager board { get { return BoardManager.instance; } }

	static void StartBotMatch () {
		SceneManager.LoadScene ("Game");
		// Waits up to five simulated seconds for the manager to exist and the match to start.
		Assert.True (EngineHost.RunUntil (() => gm != null && gm.gameStarted, 5f));
	}

	// The user accepts the challenge of a friend who made the room; the test plays the friend.
	static void EnterFriendMatch (int userCard) {
		TestGame.Login ();
		// The collection is cut down to this one card, which is the card the user then plays
		// throughout.
		User.instance.collection = new List<CardData> { CardRepository.Instance.GetCardData (userCard) };
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.connectedAndReady, 5f));
		// The friend's room must exist before the accept; its name is friend- followed by the
		// user's id.
		PhotonNetwork.AddRoom ("friend-" + User.instance.idFB, "friend");
		FriendRequestManager.GetInstance ().AcceptMatchRequest ("friend");
		Assert.True (EngineHost.RunUntil (() => gm != null && gm.userPlayer != null, 5f));
	}

	static void FriendSetup (int friendCard, bool userStarts, SpecialRule rule = SpecialRule.NONE, string cells = "") {
		// The setup payload is a franchise id (7), a hand of CARDS_PER_HAND copies of one card,
		// the rule as an int, the special cells string, and whether the sender starts. The sender
		// here is the friend, hence !userStarts. The event comes from actor 1.
		int[] hand = Enumerable.Repeat (friendCard, GameManager.CARDS_PER_HAND).ToArray ();
		PhotonNetwork.DeliverEvent (GameManager.EVENT_SETUP, new object[] { 7, hand, (int)rule, cells, !userStarts }, 1);
		Assert.True (EngineHost.RunUntil (() => gm.gameStarted, 5f));
	}

	static void FriendMatch (int userCard, int friendCard) {
		TestGame.Reset ();
		EnterFriendMatch (userCard);
		FriendSetup (friendCard, true);
	}

	/// <summary>
	/// Selects the cell, then ends a drag of the first card in hand. The play counts as made only
	/// if the hand shrank, so a refused play, such as one on a taken or blocked cell, returns
	/// false.
	/// </summary>
	static bool UserPlays (int row, int column) {
		board.SetSelectedCell (board.GetCell (row, column));
		int before = gm.userPlayer.hand.Count;
		gm.userPlayer.hand[0].OnEndDrag ();
		EngineHost.Frame ();
		return gm.userPlayer.hand.Count < before;
	}

	static void FriendPlays (int cardId, int row, int column) {
		// The payload is card id, row and column, the same shape the user's own play sends.
		PhotonNetwork.DeliverEvent (GameManager.EVENT_PLAY, new object[] { cardId, row, column }, 1);
		EngineHost.Frame ();
	}

	static Player Owner (int row, int column) {
		return board.GetCell (row, column).getPlayerToken ().owner;
	}

	static int Sent (byte code) {
		return PhotonNetwork.Outbox.Count (e => e.code == code);
	}

	static Color CourtColor (MELTANIAUtil.TeamConfiguration court) {
		return MELTANIAUtil.GetColor (court.courtColor);
	}

	/// <summary>
	/// Sets one rule's probability inside the server's config_special_rules, which must already
	/// hold that rule as a dictionary.
	/// </summary>
	static void SpecialRuleConfig (GameServerHost server, string rule, double probability) {
		Dictionary<string, object> rules = (Dictionary<string, object>)server.config["config_special_rules"];
		((Dictionary<string, object>)rules[rule])["probability"] = probability;
	}

	[Fact]
	public void PlaysTakeTheirCellsCaptureLowerSidesAndPassTheTurn () {
		// User: card 1 (top 3, bottom 2, left 4, right 6). Friend: card 4 (top 2, bottom 1, left 1, right 4).
		FriendMatch (1, 4);
		// The user's first card is protected, and both the turn and one play event pass to the
		// friend; the protection ends once the friend plays.
		Assert.True (UserPlays (1, 0));
		PlayerToken first = board.GetCell (1, 0).getPlayerToken ();
		Assert.True (first.isProtected);
		Assert.True (gm.IsPlayerTurn (gm.remotePlayer));
		Assert.Equal (1, Sent (GameManager.EVENT_PLAY));

		FriendPlays (4, 1, 1);
		Assert.Same (gm.remotePlayer, Owner (1, 1));
		Assert.False (first.isProtected);
		Assert.True (gm.IsPlayerTurn (gm.userPlayer));

		// The friend's cell is taken, so this play is refused. The play at (1,2) leaves the
		// friend's card in place, while the later one at (0,1) captures it and scores 1.
		Assert.False (UserPlays (1, 1));
		Assert.True (UserPlays (1, 2));
		Assert.Same (gm.remotePlayer, Owner (1, 1));
		FriendPlays (4, 3, 2);
		Assert.True (UserPlays (0, 1));
		Assert.Same (gm.userPlayer, Owner (1, 1));
		Assert.Equal (1, gm.userPlayer.score);
	}

	[Fact]
	public void BotPlaysTheCardAndCellItsAIChoosesOneSecondIntoItsTurn () {
		TestGame.Reset ();
		TestGame.Login ();
		StartBotMatch ();
		if (gm.IsPlayerTurn (gm.userPlayer)) {
			Cell free = board.GetFirstEmptyCell ();
			Assert.True (UserPlays (free.row, free.column));
		}
		CardData card;
		Cell cell;
		// The AI is asked using a copy of the bot's hand before the bot moves. The bot must then
		// play that very card and cell, so for this board the choice comes out the same each time.
		new BotAI ().ChoosePlay (new List<CardUI> (gm.remotePlayer.hand), out card, out cell);
		// Nothing is placed by 0.9 s, and the turn is back within a further 0.2 s, so the bot
		// plays about one second into its turn.
		EngineHost.RunFor (0.9f);
		Assert.Null (cell.getPlayerToken ());
		Assert.True (EngineHost.RunUntil (() => gm.IsPlayerTurn (gm.userPlayer), 0.2f));
		Assert.Same (card, cell.getPlayerToken ().getData ());
		// The bot plays once in either order of turns, so five left means it held six.
		Assert.Equal (5, gm.remotePlayer.hand.Count);
	}

	[Fact]
	public void AISuggestsTheCellWhereTheCardCaptures () {
		FriendMatch (1, 4);
		Assert.True (UserPlays (3, 2));
		FriendPlays (4, 1, 1);
		// (0,1) is a cell where the user's card takes the friend's card at (1,1).
		Assert.Same (board.GetCell (0, 1), new BotAI ().choosePlayForUser (gm.userPlayer.hand[0]));
	}

	[Fact]
	public void CourtLogoAndBorderFollowTheStartingTeam () {
		SpecialRuleConfig (TestGame.Reset (), "fast_match", 0);
		TestGame.Login ();
		StartBotMatch ();
		int home = gm.userPlayer.GetTeamID (), away = gm.remotePlayer.GetTeamID ();
		bool userStarts = gm.IsPlayerTurn (gm.userPlayer);
		int starting = userStarts ? home : away;
		Color homeColor = MELTANIAUtil.GetColorPrincipalTeam (home, true);
		Color awayColor = MELTANIAUtil.GetColorVisitanteEnfrentamiento (home, away);
		// The court takes the starting team's colours, and the border takes the user's home colour
		// or the away colour depending on which side starts. Logos are indexed by team id minus
		// one.
		Assert.Equal (CourtColor (MELTANIAUtil.GetTeamConfiguration (starting)), board.mainCourt.color);
		Assert.Same (board.teamLogoAdapter.logos[starting - 1], board.teamLogoAdapter.GetComponent<UnityEngine.UI.Image> ().sprite);
		Assert.Equal (userStarts ? homeColor : awayColor, board.turnBoardBorder.color);
	}

	[Fact]
	public void BorderTogglesAtOnceOrAfterTheCaptures () {
		FriendMatch (1, 4);
		Color home = board.turnBoardBorder.color;
		Assert.True (UserPlays (1, 0));
		Color away = board.turnBoardBorder.color;
		Assert.NotEqual (home, away);
		FriendPlays (4, 1, 1);
		Assert.Equal (home, board.turnBoardBorder.color);

		Assert.True (UserPlays (0, 1));
		Assert.Same (gm.userPlayer, Owner (1, 1));
		// After a capturing play the border keeps the user's colour for 1.6 s and turns within the
		// next 0.2 s, while a plain play toggles it at once.
		EngineHost.RunFor (1.6f);
		Assert.Equal (home, board.turnBoardBorder.color);
		EngineHost.RunFor (0.2f);
		Assert.Equal (away, board.turnBoardBorder.color);
	}

	[Theory]
	[InlineData (TournamentRound.final, "FinalPlayOff")]
	[InlineData (TournamentRound.semiFinal, "PlayOff")]
	public void TournamentCourtAndLogotypeFollowTheRound (TournamentRound round, string logotype) {
		TestGame.Reset ();
		TestGame.Login ();
		Tournament.round = round;
		PhotonManager.instance.StartTournamentMatch ();
		Assert.True (EngineHost.RunUntil (() => gm != null && gm.gameStarted, 5f));
		// The final uses the final play-off colours and the semi-final uses the play-off ones,
		// each with its own logotype sprite.
		MELTANIAUtil.TeamConfiguration court = round == TournamentRound.final ? MELTANIAUtil.GetFinalPlayoffCourtColors () : MELTANIAUtil.GetPlayoffCourtColors ();
		Assert.Equal (CourtColor (court), board.mainCourt.color);
		Assert.False (board.overPaintArea[0].gameObject.activeSelf);
		Assert.Equal (logotype, board.teamLogoAdapter.GetComponent<UnityEngine.UI.Image> ().sprite.name);
	}

	/// <summary>
	/// League 17 gets no rule even with both probabilities at 1, so the league also decides. League
	/// 16 with block at 1 and league 14 with bonus at 1 each get their rule.
	/// </summary>
	[Theory]
	[InlineData (16, 1.0, 0.0, SpecialRule.BLOCK_MATCH)]
	[InlineData (17, 1.0, 1.0, SpecialRule.NONE)]
	[InlineData (14, 0.0, 1.0, SpecialRule.BONUS_MATCH)]
	public void SpecialMatchFromConfigMarksItsCellsAndColoursTheCourt (int league, double block, double bonus, SpecialRule rule) {
		GameServerHost server = TestGame.Reset ();
		server.user.league = league;
		SpecialRuleConfig (server, "block_match", block);
		SpecialRuleConfig (server, "bonus_match", bonus);
		SpecialRuleConfig (server, "fast_match", 0);
		TestGame.Login ();
		StartBotMatch ();
		Assert.Equal (rule, gm.specialRule);
		List<Cell> cells = board.cellList.ToList ();
		List<Cell> blocked = cells.FindAll (c => c.GetBlocked ());
		List<int> bonuses = cells.ConvertAll (c => c.GetBonus ()).FindAll (b => b != 0);
		// A block match marks two cells and a bonus match marks four, holding both negative and
		// positive bonuses, each with its frame shown.
		Assert.Equal (rule == SpecialRule.BLOCK_MATCH ? 2 : 0, blocked.Count);
		Assert.All (blocked, c => Assert.True (c.marcoBlock.activeSelf));
		Assert.Equal (rule == SpecialRule.BONUS_MATCH ? 4 : 0, bonuses.Count);
		Assert.Equal (rule == SpecialRule.BONUS_MATCH, bonuses.Exists (b => b < 0) && bonuses.Exists (b => b > 0));
		Assert.Equal (bonuses.Count, cells.Count (c => c.marcoBonus.activeSelf));
		Assert.Equal (rule != SpecialRule.NONE, board.specialMatchCenter.activeSelf);
		if (rule != SpecialRule.NONE) {
			Assert.True ((rule == SpecialRule.BLOCK_MATCH ? board.blockMatchCenter : board.bonusMatchCenter).activeSelf);
			Assert.Equal (CourtColor (MELTANIAUtil.GetSpecialMatchCourtColors (rule)), board.mainCourt.color);
		}
	}

	[Fact]
	public void FastMatchPlaysForTheUserWhenTheTurnTimeRunsOut () {
		SpecialRuleConfig (TestGame.Reset (), "fast_match", 1);
		TestGame.Login ();
		StartBotMatch ();
		Assert.Equal (SpecialRule.FAST_MATCH, gm.specialRule);
		Assert.True (board.fastMatchCenter.activeSelf);
		Assert.True (EngineHost.RunUntil (() => gm.IsPlayerTurn (gm.userPlayer), 2f));
		CardUI card = gm.userPlayer.hand[0];
		Cell cell = new BotAI ().choosePlayForUser (card);
		// The user's turn runs out between 11.9 and 12.1 simulated seconds, and the first card is
		// then played at the cell the AI suggested.
		EngineHost.RunFor (11.9f);
		Assert.Null (cell.getPlayerToken ());
		EngineHost.RunFor (0.2f);
		Assert.Same (card.getCardData (), cell.getPlayerToken ().getData ());
		Assert.True (gm.IsPlayerTurn (gm.remotePlayer));

		// A play in time stops the turn's timer: the bot has played and the next timer has not run out.
		Assert.True (EngineHost.RunUntil (() => gm.IsPlayerTurn (gm.userPlayer), 2f));
		Cell free = board.GetFirstEmptyCell ();
		Assert.True (UserPlays (free.row, free.column));
		// 12.5 s covers the bot's play and part of the next turn. Four cards left means the timed
		// play and this one, with no second timed play.
		EngineHost.RunFor (12.5f);
		Assert.Equal (4, gm.userPlayer.hand.Count);
	}

	[Theory]
	[InlineData (SpecialRule.BLOCK_MATCH, "2,1;0,3;")]
	[InlineData (SpecialRule.BONUS_MATCH, "2,1,-1;0,3,2;")]
	public void FriendsSpecialCellsAreRebuiltFromItsSetup (SpecialRule rule, string cells) {
		TestGame.Reset ();
		EnterFriendMatch (1);
		FriendSetup (4, true, rule, cells);
		SpecialRulesCellManager special = board.celdasReglasEspeciales;
		// Each cell entry ends with ';', and a bonus entry adds the bonus as a third value.
		Assert.Equal (cells, rule == SpecialRule.BLOCK_MATCH ? special.GetBlockCellInfo () : special.GetBonusCellInfo ());
		// "2,1" is column 2 of row 1.
		Cell cell = board.GetCell (1, 2);
		if (rule == SpecialRule.BLOCK_MATCH) {
			Assert.True (cell.marcoBlock.activeSelf);
			Assert.False (UserPlays (1, 2));
		} else {
			Assert.Equal ("-1", cell.txBonus.text);
			Assert.True (UserPlays (1, 2));
			PlayerToken token = cell.getPlayerToken ();
			// Card 1 is top 3, bottom 2, left 4, right 6, so the -1 bonus lowers every side by
			// one, giving 2, 1, 3, 5.
			Assert.Equal (new[] { 2, 1, 3, 5 }, new[] { token.getTopAttack (), token.getBottomAttack (), token.getLeftAttack (), token.getRightAttack () });
		}
	}

	[Fact]
	public void PlayMadeBeforeTheStartIsPlayedWhenTheMatchStarts () {
		TestGame.Reset ();
		EnterFriendMatch (1);
		// The play is made before the friend's setup arrives. Nothing is placed yet; the card goes
		// down and one play event is sent only once the setup arrives.
		board.SetSelectedCell (board.GetCell (2, 2));
		gm.userPlayer.hand[0].OnEndDrag ();
		EngineHost.Frame ();
		Assert.Null (board.GetCell (2, 2).getPlayerToken ());
		FriendSetup (4, true);
		Assert.Same (gm.userPlayer, Owner (2, 2));
		Assert.Equal (1, Sent (GameManager.EVENT_PLAY));
	}

	[Fact]
	public void FilledBoardShowsTheResultPaysTheCoinsAndTheVideoDoublesThem () {
		GameServerHost server = TestGame.Reset ();
		// The video chance is raised to 100 before the double-coins button is expected to show;
		// the three missions each count 1 after this match.
		server.config["config_videos_prob"] = 100;
		server.missions = new List<ServerMission> {
			new ServerMission { id = 1, type = 13 }, new ServerMission { id = 2, type = 14 }, new ServerMission { id = 3, type = 2 }
		};
		// User: card 25 (top 8, bottom 3, left 7, right 7). Friend: card 2 (top 1, bottom 1, left 5, right 1).
		EnterFriendMatch (25);
		FriendSetup (2, true);
		// Twelve distinct cells, covering rows 0 to 3 and columns 0 to 2, fill the board. Even
		// steps are the user's plays and odd steps the friend's.
		int[,] plays = { { 0, 0 }, { 0, 1 }, { 1, 0 }, { 1, 1 }, { 2, 0 }, { 1, 2 }, { 3, 2 }, { 2, 2 }, { 0, 2 }, { 3, 1 }, { 2, 1 }, { 3, 0 } };
		for (int i = 0; i < 12; i++) {
			if (i % 2 == 0) Assert.True (UserPlays (plays[i, 0], plays[i, 1]));
			else FriendPlays (2, plays[i, 0], plays[i, 1]);
		}
		Assert.True (gm.finalScreen.activeSelf);
		Assert.Equal ("VICTORY", gm.txResult.text);
		Assert.Equal ("5 - 0", gm.txScore.text);
		Assert.All (User.instance.dailyRewardsData.missions, m => Assert.Equal (1, m.quantity));

		Assert.True (EngineHost.RunUntil (() => gm.txCoins.text != "", 5f));
		Dictionary<string, string> form = server.requests.Last (r => r.command == "finish").form;
		// The finish request carries result 1, score 5, friend 1, tournament 0, and 1 each for
		// double and triple flips. Coins go from 500 to 540, shown as +40.
		Assert.Equal ("1 5 1 0 1 1", string.Join (" ", new[] { "result", "score", "friend", "tournament", "double_flips", "triple_flips" }.Select (k => form[k])));
		Assert.Equal (540, User.instance.coins);
		Assert.Equal ("+40", gm.txCoins.text);

		Assert.True (gm.doubleCoinsButton.activeSelf);
		gm.DoubleCoins ();
		Assert.True (EngineHost.RunUntil (() => User.instance.coins == 550, 5f));
		Assert.Equal (550, server.user.coins);
	}

	[Fact]
	public void CreatorSendsTheSetupAndTheFriendsPlaysArePlacedWithoutEcho () {
		GameServerHost server = TestGame.Reset ();
		server.user.league = 16;
		SpecialRuleConfig (server, "block_match", 1.0);
		TestGame.Login ();
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.connectedAndReady, 5f));
		Assert.True (FriendRequestManager.GetInstance ().SendMatchRequest ("friend", null));
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.inRoom, 5f));
		PhotonNetwork.OtherPlayerJoins ("friend");
		Assert.True (EngineHost.RunUntil (() => gm != null && Sent (GameManager.EVENT_SETUP) == 1, 5f));

		object[] setup = (object[])PhotonNetwork.Outbox.Last ().content;
		Assert.Equal (User.instance.GetFranchiseID (), (int)setup[0]);
		Assert.Equal (gm.userPlayer.hand.Select (c => c.getCardData ().Id), (int[])setup[1]);
		Assert.Equal (SpecialRule.BLOCK_MATCH, (SpecialRule)(int)setup[2]);
		Assert.Equal (board.celdasReglasEspeciales.GetBlockCellInfo (), (string)setup[3]);
		// Each entry ends with ';', as in '2,1;0,3;', so splitting gives one more piece than there
		// are entries: two blocked cells.
		Assert.Equal (2, ((string)setup[3]).Split (';').Length - 1);

		// The friend's reply has rule 0, no cells, and false for its own start.
		PhotonNetwork.DeliverEvent (GameManager.EVENT_SETUP, new object[] { 7, Enumerable.Repeat (4, 6).ToArray (), 0, "", false }, 1);
		Assert.True (EngineHost.RunUntil (() => gm.gameStarted, 5f));
		// The last setup value says whether its sender starts, and for the creator that sender is
		// the user.
		Assert.Equal ((bool)setup[4], gm.IsPlayerTurn (gm.userPlayer));
		Assert.All (gm.remotePlayer.hand, c => Assert.Equal (4, c.getCardData ().Id));

		if (gm.IsPlayerTurn (gm.userPlayer)) {
			Cell mine = board.GetFirstEmptyCell ();
			int id = gm.userPlayer.hand[0].getCardData ().Id;
			Assert.True (UserPlays (mine.row, mine.column));
			Assert.Equal (new object[] { id, mine.row, mine.column }, (object[])PhotonNetwork.Outbox.Last ().content);
		}
		int sent = PhotonNetwork.Outbox.Count;
		Cell free = board.GetFirstEmptyCell ();
		FriendPlays (4, free.row, free.column);
		Assert.Same (gm.remotePlayer, Owner (free.row, free.column));
		// The friend's play adds nothing to the outbox, so received plays are not sent back.
		Assert.Equal (sent, PhotonNetwork.Outbox.Count);
		Assert.True (gm.IsPlayerTurn (gm.userPlayer));
	}
}
