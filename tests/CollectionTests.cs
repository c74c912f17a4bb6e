/*
 * Drives the collection screen against the game server host. Selling chosen cards and selling all
 * repeats must pay coins and update both the coin header and the 'Name xN' rows, and selling a
 * last copy must drop the card. The completed-action bonus must add a card and spawn one reward
 * message, but only for a good reply. Each test resets the game and logs in before acting.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests {
	/// <summary>
	/// Reads the Text of each child of the collection container, in child order.
	/// </summary>
	static string[] Filas () {
		Transform c = CollectionController.instance.container;
		return Enumerable.Range (0, c.childCount).Select (i => c.GetChild (i).GetComponent<Text> ().text).ToArray ();
	}

	[Fact]
	public void SellingCardsPaysCoinsAndABonusCardIsAdded () {
		GameServerHost server = TestGame.Reset ();
		TestGame.Login ();
		string omar = CardRepository.Instance.GetCardData (4).Name;
		Assert.Contains (omar + " x3", Filas ());

		CollectionServices.GetInstance ().DestroyCard (4);
		CollectionServices.GetInstance ().DestroyCard (7);
		// Coins start at 500, as the last-copy test shows, so 510 means the two sales paid 10
		// together. The change only appears once frames run, hence RunUntil.
		Assert.True (EngineHost.RunUntil (() => User.instance.coins == 510, 5f));
		Assert.Equal ("510", UserHeaderInfo.instance.txCoins.text);
		Assert.Contains (omar + " x2", Filas ());
		Assert.Equal (1, User.instance.GetCard (7).copies);

		CollectionServices.GetInstance ().DestroyRepeatedCards ();
		// Waits for any change rather than a set value, then checks the total against the server's
		// own count.
		Assert.True (EngineHost.RunUntil (() => User.instance.coins != 510, 5f));
		Assert.Equal (server.user.coins, User.instance.coins);
		Assert.True (User.instance.collection.All (c => c.copies == 1));
		Assert.Contains (omar + " x1", Filas ());

		server.cardRarity = new Dictionary<int, int> { { 30, 4 } };
		CollectionServices.GetInstance ().CompletedAction ();
		Assert.True (EngineHost.RunUntil (() => User.instance.GetCard (30) != null, 5f));
		// Single also requires exactly one reward message; the name carries the (Clone) suffix
		// that Unity gives instantiated copies.
		Text message = Object.FindObjectsOfType<Text> ().Single (t => t.name == "RewardMessage(Clone)");
		Assert.Equal (CardRepository.Instance.GetCardData (30).Name, message.text);
	}

	[Fact]
	public void SellingTheLastCopyTakesTheCardOffTheCollection () {
		TestGame.Reset ();
		TestGame.Login ();
		CollectionServices.GetInstance ().DestroyCard (22);
		Assert.True (EngineHost.RunUntil (() => User.instance.coins != 500, 5f));
		Assert.Null (User.instance.GetCard (22));
		Assert.DoesNotContain (Filas (), f => f.StartsWith (CardRepository.Instance.GetCardData (22).Name));
	}

	[Theory]
	[InlineData (1, -1)]
	[InlineData (0, 30)]
	public void RepeatedOrFailedBonusAddsNothing (int status, int player) {
		TestGame.Reset ();
		TestGame.Login ();
		int cards = User.instance.collection.Sum (c => c.copies);
		// Feeds the handler a hand-built reply, so no server takes part.
		CollectionServices.GetInstance ().CompletedActionCB (JSON.Parse ("{\"status\":" + status + ",\"Coleccion\":{\"player\":" + player + "}}"));
		Assert.Equal (cards, User.instance.collection.Sum (c => c.copies));
		Assert.Empty (Object.FindObjectsOfType<Text> ().Where (t => t.name == "RewardMessage(Clone)"));
	}
}
