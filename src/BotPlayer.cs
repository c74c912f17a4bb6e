using System.Collections.Generic;

public class BotPlayer : Player {
	private BotAI ai = new BotAI ();

	public BotPlayer (int teamID) : base (teamID) {
	}

	public void Play () {
		CardData card;
		Cell cell;
		// ChoosePlay removes the chosen card from the list it gets; the hand itself loses it in
		// DestroyCard when the board places it.
		ai.ChoosePlay (new List<CardUI> (hand), out card, out cell);
		BoardManager.instance.PlayCard (hand.Find (c => c.getCardData () == card), cell);
	}
}
