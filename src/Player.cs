using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One side of a match: its team, its score (one point per capture) and the cards left in its hand.
/// </summary>
public class Player {
	public int score;
	public List<CardUI> hand = new List<CardUI> ();

	private int teamID;

	public Player (int _teamID) {
		teamID = _teamID;
	}

	public int GetTeamID () {
		return teamID;
	}

	public void scorePoint (int points) {
		score += points;
	}

	public void DestroyCard (CardUI c) {
		hand.Remove (c);
		Object.Destroy (c.gameObject);
	}
}
