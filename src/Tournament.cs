/*
 * Static tournament state: the current round, plus a reward list that AddReward only appends to,
 * so repeated types stay as separate entries.
 */
using System.Collections.Generic;

public enum TournamentRound {
	quarterFinal,
	semiFinal,
	final
}

public static class Tournament {
	public static TournamentRound round;
	public static List<KeyValuePair<RewardTypes, int>> rewards = new List<KeyValuePair<RewardTypes, int>> ();

	public static void AddReward (RewardTypes type, int quantity) {
		rewards.Add (new KeyValuePair<RewardTypes, int> (type, quantity));
	}
}
