/*
 * Persistent singleton for the account. Fill overwrites the server fields from the login reply's
 * user node and rebuilds collection from card ids looked up in CardRepository, skipping ids it
 * does not know. Copy counts are stored on those CardData objects, and GetCard, AddPlayer and
 * SetCardAsMinimalQuantity read and change them in place. Awake sets dailyRewardsData to a manager
 * built from null, so it is set before login.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The player's account as the server sends it on login; season dates and registerDate are Unix
/// seconds.
/// </summary>
public class User : MonoBehaviour {

	public static User instance;

	public int id;
	public string idFB = "";
	public string name = "";
	public string pais = "";
	public int coins;
	public int team;
	public int league;
	public int legendRank;
	public long registerDate;
	public long season_start;
	public long season_end;
	public long season_next;
	public string deviceToken = "";
	public bool FreeTournament;
	public bool hasTutorialFinish;
	public List<CardData> collection = new List<CardData>();
	public DailyRewardsManager dailyRewardsData;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		dailyRewardsData = new DailyRewardsManager(null);
	}

	public void Fill (JSONNode userNode) {
		id = userNode["id"].AsInt;
		idFB = userNode["idFB"].Value;
		name = userNode["name"].Value;
		pais = userNode["pais"].Value;
		coins = userNode["coins"].AsInt;
		team = userNode["team"].AsInt;
		league = userNode["league"].AsInt;
		legendRank = userNode["legend_rank"].AsInt;
		// Read as a double, then truncated, so a timestamp sent in exponent form or with a
		// fraction still gives whole seconds.
		registerDate = (long)userNode["register_date"].AsDouble;
		season_start = (long)userNode["season_start"].AsDouble;
		season_end = (long)userNode["season_end"].AsDouble;
		season_next = (long)userNode["season_next"].AsDouble;
		deviceToken = userNode["device_token"].Value;
		FreeTournament = userNode["free_tournament"].AsBool;

		// Cleared first, so a second Fill replaces the collection instead of appending to it.
		collection.Clear();
		foreach (JSONNode c in userNode["collection"].Childs) {
			CardData card = CardRepository.Instance.GetCardData(c["id"].AsInt);
			if (card == null)
				continue;
			card.copies = c["copies"].AsInt;
			collection.Add(card);
		}
	}

	public int GetFranchiseID () {
		return team;
	}

	public bool HasFacebook () {
		return !string.IsNullOrEmpty(idFB);
	}

	/// <summary>
	/// A card whose last copy was sold stays in the list with no copies and counts as not owned.
	/// </summary>
	public CardData GetCard (int cardId) {
		foreach (CardData card in collection) {
			if (card.Id == cardId && card.copies > 0)
				return card;
		}
		return null;
	}

	/// <summary>
	/// refrescar redraws the collection screen when it is open.
	/// </summary>
	public void AddPlayer (int cardId, bool refrescar) {
		// Find also matches an entry left at zero copies, so getting a sold card again raises it
		// to 1 instead of adding a second entry.
		CardData card = collection.Find(c => c.Id == cardId);
		if (card != null) {
			card.copies++;
		} else {
			card = CardRepository.Instance.GetCardData(cardId);
			// An id unknown to CardRepository is ignored, and no refresh happens.
			if (card == null)
				return;
			card.copies = 1;
			collection.Add(card);
		}

		if (refrescar && CollectionController.instance != null)
			CollectionController.instance.recarga();
	}

	public void SetCardAsMinimalQuantity () {
		foreach (CardData card in collection) {
			if (card.copies > 1)
				card.copies = 1;
		}
	}

	public void SetHasTutorialFinish () {
		hasTutorialFinish = true;
	}
}
