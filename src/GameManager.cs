using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Runs a match in the "Game" scene: sets it up a frame after the board, keeps the turn, lets the
/// bot play or exchanges the plays with the friend, and shows the final screen.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	/// <summary>
	/// Private match messages. Setup: [teamId, int[] hand ids, (int)SpecialRule, cell info string,
	/// creator starts]; the rule, cells and who starts are the room creator's. Play: [card id, row,
	/// column].
	/// </summary>
	public const byte EVENT_SETUP = 1;
	public const byte EVENT_PLAY = 2;

	/// <summary>
	/// Two hands of 6 fill the 12 cells of the board.
	/// </summary>
	public const int CARDS_PER_HAND = 6;

	public Player userPlayer;
	public Player remotePlayer;
	public bool gameStarted;
	public SpecialRule specialRule = SpecialRule.NONE;

	public CardUI cardPrefab;
	public Transform userHand;
	public Transform remoteHand;
	public AudioSource cardPlayedSound;

	[Header("Final Screen")]
	public GameObject finalScreen;
	public Text txResult;
	public Text txScore;
	public Text txCoins;
	public GameObject doubleCoinsButton;

	private BoardManager board;
	private CameraShake cameraShake;
	private Player turn;
	private bool finished;
	private bool isPrivateMatch;
	private bool setupDone;
	private bool creatorStarts;
	private object[] remoteSetup;
	private int movements;
	private DailyRewardsManager.MatchStatisticsForRewards stats = new DailyRewardsManager.MatchStatisticsForRewards ();

	void Awake () {
		instance = this;
	}

	void Start () {
		StartCoroutine (SetupMatch ());
	}

	IEnumerator SetupMatch () {
		// BoardManager builds its cell matrix and celdasReglasEspeciales in its own Start.
		yield return null;
		board = BoardManager.instance;
		cameraShake = FindObjectOfType<CameraShake> ();
		isPrivateMatch = PhotonManager.isPrivateMatch;

		userPlayer = new UserPlayer (User.instance.GetFranchiseID ());
		foreach (CardData cd in ChooseCards ()) {
			AddCard (userPlayer, cd, userHand, false);
		}

		if (!isPrivateMatch) {
			int rival;
			do {
				rival = MELTANIAUtil.GetRandomTeamID ();
			} while (rival == userPlayer.GetTeamID ());
			remotePlayer = new BotPlayer (rival);
			foreach (CardData cd in ChooseCards ()) {
				AddCard (remotePlayer, CardRepository.Instance.GetCardData (cd.Id), remoteHand, true);
			}
			ChooseSpecialRule ();
			StartMatch (Random.value < 0.5f);
			yield break;
		}

		if (NetworkManager.instance.createdRoom) {
			ChooseSpecialRule ();
			creatorStarts = Random.value < 0.5f;
		}
		setupDone = true;
		SendSetup ();
		TryStartPrivateMatch ();
	}

	/// <summary>
	/// Random owned cards of the user's collection, repeating them when there are fewer than a hand.
	/// </summary>
	List<CardData> ChooseCards () {
		List<CardData> pool = new List<CardData> ();
		List<CardData> cards = new List<CardData> ();
		while (cards.Count < CARDS_PER_HAND) {
			if (pool.Count == 0) {
				pool.AddRange (User.instance.collection.FindAll (c => c.copies > 0));
			}
			int i = Random.Range (0, pool.Count);
			cards.Add (pool [i]);
			pool.RemoveAt (i);
		}
		return cards;
	}

	void AddCard (Player p, CardData cd, Transform panel, bool rival) {
		CardUI c = Instantiate (cardPrefab, panel);
		c.Init (cd, rival, rival);
		c.SetOwner (p);
		p.hand.Add (c);
	}

	/// <summary>
	/// Divisions count down to 0, so a rule applies from its min_division upwards.
	/// </summary>
	void ChooseSpecialRule () {
		SpecialMatchConfig config = Config.specialMatchConfig;
		if (config == null || PhotonManager.IsTournamentMatch ()) {
			return;
		}
		int league = User.instance.league;
		if (league <= config.blockMatchData.minDivision && Random.value < config.blockMatchData.probability) {
			specialRule = SpecialRule.BLOCK_MATCH;
			board.celdasReglasEspeciales.SetupBlockMatch ();
		} else if (league <= config.bonusMatchData.minDivision && Random.value < config.bonusMatchData.probability) {
			specialRule = SpecialRule.BONUS_MATCH;
			board.celdasReglasEspeciales.SetupBonusMatch (null);
		} else if (league <= config.fastMatchData.minDivision && Random.value < config.fastMatchData.probability) {
			specialRule = SpecialRule.FAST_MATCH;
		}
	}

	void SendSetup () {
		int[] ids = userPlayer.hand.ConvertAll (c => c.getCardData ().Id).ToArray ();
		string cells = string.Empty;
		if (specialRule == SpecialRule.BLOCK_MATCH) {
			cells = board.celdasReglasEspeciales.GetBlockCellInfo ();
		} else if (specialRule == SpecialRule.BONUS_MATCH) {
			cells = board.celdasReglasEspeciales.GetBonusCellInfo ();
		}
		NetworkManager.instance.SendGameEvent (EVENT_SETUP, new object[] { userPlayer.GetTeamID (), ids, (int)specialRule, cells, creatorStarts });
	}

	void TryStartPrivateMatch () {
		if (!setupDone || remoteSetup == null || gameStarted) {
			return;
		}
		remotePlayer = new Player ((int)remoteSetup [0]);
		foreach (int id in (int[])remoteSetup [1]) {
			AddCard (remotePlayer, CardRepository.Instance.GetCardData (id), remoteHand, true);
		}
		bool userStarts = creatorStarts;
		if (!NetworkManager.instance.createdRoom) {
			specialRule = (SpecialRule)(int)remoteSetup [2];
			if (specialRule == SpecialRule.BLOCK_MATCH) {
				board.celdasReglasEspeciales.SetupBlockMatch ((string)remoteSetup [3]);
			} else if (specialRule == SpecialRule.BONUS_MATCH) {
				board.celdasReglasEspeciales.SetupBonusMatch ((string)remoteSetup [3]);
			}
			userStarts = !(bool)remoteSetup [4];
		}
		StartMatch (userStarts);
	}

	void StartMatch (bool userStarts) {
		turn = userStarts ? userPlayer : remotePlayer;
		board.SetInitialBorder (userStarts);
		if (PhotonManager.IsTournamentMatch ()) {
			board.SetupPlayoffLogotype ();
		}
		gameStarted = true;

		User user = User.instance;
		AnalyticsPRINOTRA.Event_Begin_Game (user.league, user.legendRank, user.coins, user.collection.Count, (int)specialRule);
		if (isPrivateMatch) {
			AnalyticsPRINOTRA.Event_Begin_Game_Friend ();
		} else {
			AnalyticsPRINOTRA.Event_Begin_Game_with_bot ();
		}

		BeginTurn ();
		board.PlayPendingCards ();
	}

	/// <summary>
	/// The friend's messages. A setup seen for the first time is answered with ours, so a message
	/// sent before the other side had loaded the scene is not missed.
	/// </summary>
	public void OnRemoteEvent (byte code, object[] data) {
		if (code == EVENT_SETUP) {
			if (remoteSetup != null) {
				return;
			}
			remoteSetup = data;
			if (setupDone) {
				SendSetup ();
				TryStartPrivateMatch ();
			}
		} else if (code == EVENT_PLAY) {
			int id = (int)data [0];
			CardUI card = remotePlayer.hand.Find (c => c.getCardData ().Id == id);
			board.PlayCard (card, board.GetCell ((int)data [1], (int)data [2]));
		}
	}

	public bool IsPlayerTurn (Player p) {
		return gameStarted && !finished && turn == p;
	}

	/// <summary>
	/// Called by the board for the local user's plays only.
	/// </summary>
	public void PlayCard (CardUI c, Cell cell) {
		movements++;
		AnalyticsPRINOTRA.Event_Movement_in_game (movements);
		if (isPrivateMatch) {
			NetworkManager.instance.SendGameEvent (EVENT_PLAY, new object[] { c.getCardData ().Id, cell.row, cell.column });
		}
	}

	public void EndTurn () {
		turn = turn == userPlayer ? remotePlayer : userPlayer;
		BeginTurn ();
	}

	void BeginTurn () {
		if (turn is BotPlayer) {
			StartCoroutine (BotTurn ());
		} else if (turn == userPlayer && specialRule == SpecialRule.FAST_MATCH) {
			StartCoroutine (FastMatchTurn (movements));
		}
	}

	/// <summary>
	/// When the user's fast-match turn runs out with no play made, the user's first card is played
	/// on the cell the AI suggests.
	/// </summary>
	IEnumerator FastMatchTurn (int movement) {
		yield return new WaitForSeconds (Config.specialMatchConfig.fastMatchTurnTime);
		if (IsPlayerTurn (userPlayer) && movements == movement) {
			CardUI card = userPlayer.hand [0];
			board.PlayCard (card, new BotAI ().choosePlayForUser (card));
		}
	}

	IEnumerator BotTurn () {
		yield return new WaitForSeconds (1f);
		if (IsPlayerTurn (remotePlayer)) {
			((BotPlayer)remotePlayer).Play ();
		}
	}

	public IEnumerator PlayCardPlayedSound () {
		// Waits for the token to land on its cell.
		yield return new WaitForSeconds (0.3f);
		if (cardPlayedSound != null) {
			cardPlayedSound.Play ();
		}
	}

	public void UpdateMatchStats (bool doubleFlip, bool tripleFlip) {
		if (!IsPlayerTurn (userPlayer)) {
			return;
		}
		if (doubleFlip) {
			stats.doubleFlips++;
		}
		if (tripleFlip) {
			stats.tripleFlips++;
		}
	}

	public void PlayPlayAnimations (int flipped, int rarity) {
		if (flipped > 0 && cameraShake != null) {
			cameraShake.Shake (rarity);
		}
	}

	public void ShowFinalScreen () {
		finished = true;
		int result = userPlayer.score > remotePlayer.score ? 1 : (userPlayer.score == remotePlayer.score ? 0 : -1);

		stats.localScore = userPlayer.score;
		stats.awayScore = remotePlayer.score;
		stats.isFriend = isPrivateMatch;
		stats.isTorneo = PhotonManager.IsTournamentMatch ();
		stats.isUltimaRondaTorneo = stats.isTorneo && Tournament.round == TournamentRound.final;
		DailyRewardsManager missions = User.instance.dailyRewardsData;
		if (missions != null) {
			missions.ProgressMissions (stats);
			missions.SendMetricsOnCompletedMissions ();
		}

		finalScreen.SetActive (true);
		txResult.text = I18NDictionary.Get (result == 1 ? "victoria" : (result == 0 ? "empate" : "derrota"));
		txScore.text = userPlayer.score + " - " + remotePlayer.score;
		txCoins.text = string.Empty;
		doubleCoinsButton.SetActive (false);

		WWWForm form = new WWWForm ();
		form.AddField ("result", result);
		form.AddField ("score", userPlayer.score);
		form.AddField ("friend", isPrivateMatch ? 1 : 0);
		form.AddField ("tournament", stats.isTorneo ? 1 : 0);
		form.AddField ("last_round", stats.isUltimaRondaTorneo ? 1 : 0);
		stats.SetFormVariables (form);
		Services.instance.GetService ("Match", "finish", form, delegate (JSONNode json) {
			OnMatchFinished (json, result);
		});
	}

	void OnMatchFinished (JSONNode json, int result) {
		if (!Services.IsCorrectStatus (json ["status"].AsInt)) {
			return;
		}
		User user = User.instance;
		int coinsWon = json ["coins_won"].AsInt;
		user.coins = json ["coins"].AsInt;
		txCoins.text = "+" + coinsWon;

		AnalyticsPRINOTRA.Event_Finish_Game (userPlayer.score, remotePlayer.score, user.league, user.legendRank, "NotAbandoned", coinsWon);
		if (result == 1) {
			AnalyticsPRINOTRA.Event_Finish_Game_Won (user.league, user.legendRank);
		} else if (result == 0) {
			AnalyticsPRINOTRA.Event_Finish_Game_Draw (user.league, user.legendRank);
		} else {
			AnalyticsPRINOTRA.Event_Finish_Game_Lost (user.league, user.legendRank, "NotAbandoned");
		}

		// The video pays the score times Config.coinsFlip; it is offered in probabilidadDobleCoins
		// percent of the matches.
		if (userPlayer.score > 0 && Random.Range (0, 100) < Config.probabilidadDobleCoins) {
			doubleCoinsButton.SetActive (true);
			FyberPRINOTRA.instance.RequestVideo (false);
			AnalyticsPRINOTRA.Show_double_finish_game (user.league);
		}
	}

	public void DoubleCoins () {
		doubleCoinsButton.SetActive (false);
		FyberPRINOTRA.instance.ShowVideo (FyberPRINOTRA.DoubleCoinsCallback);
	}

	public void GoHome () {
		if (isPrivateMatch) {
			PhotonManager.instance.CancelPrivateMatch ();
		}
		SceneManager.LoadScene ("Home");
	}
}
