/*
 * Reads the card list once, on first access. Each entry becomes a CardData with one copy, stored
 * by id. Lookups hand out clones, so the stored cards stay unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The card list from Resources/cards.json, read on first use.
/// </summary>
public class CardRepository {

	static CardRepository instance;
	public static CardRepository Instance {
		get {
			if (instance == null) {
				// The text asset is loaded and parsed here on first access, and the result is
				// reused afterwards.
				instance = new CardRepository(Resources.Load<TextAsset>("cards").text);
			}
			return instance;
		}
	}

	Dictionary<int, CardData> cards = new Dictionary<int, CardData>();

	CardRepository (string json) {
		foreach (JSONNode c in JSON.Parse(json)["cards"].Childs) {
			CardData data = new CardData();
			data.Id = c["id"].AsInt;
			data.Name = c["name"].Value;
			data.Rarity = c["rarity"].AsInt;
			data.Top = c["top"].AsInt;
			data.Bottom = c["bottom"].AsInt;
			data.Left = c["left"].AsInt;
			data.Right = c["right"].AsInt;
			// Every card starts with one copy.
			data.copies = 1;
			// If two entries share an id, the later one replaces the earlier.
			cards[data.Id] = data;
		}
	}

	public CardData GetCardData (int id) {
		CardData data;
		// Callers get a clone, so changes such as ReduceCounter do not reach the stored card. An
		// unknown id gives null.
		return cards.TryGetValue(id, out data) ? data.Copy() : null;
	}

	public int GetCardRarity (int id) {
		CardData data;
		// An unknown id gives 0.
		return cards.TryGetValue(id, out data) ? data.Rarity : 0;
	}
}
