/*
 * Lazily created singleton that sends collection requests (sell one card, sell all duplicates,
 * claim a bonus card) through Services.instance.GetService under the "Coleccion" family. Each
 * request has a callback that applies the reply to User, refreshes the coin header and reloads the
 * collection view. DestroyCardCB only receives the response, so the sold card's ID reaches it
 * through the cardIDSell field.
 */
using UnityEngine;

public class CollectionServices{

	static CollectionServices instance;
	public static CollectionServices GetInstance()
	{
		if (instance == null)
		{
			instance = new CollectionServices();
		}
		
		return instance;
	}	

	int cardIDSell;
	public void DestroyCard(int cardID)
	{
		WWWForm f = new WWWForm();
		
		f.AddField("players", cardID);
		
		string family = "Coleccion";
		string command = "destroyCard";
		// Set when this sale's reply arrives, so DestroyCardCB decrements the card that was sold.
		Services.instance.GetService(family, command, f, response => {
			cardIDSell = cardID;
			DestroyCardCB(response);
		});
	}
	public void DestroyRepeatedCards()
	{
		WWWForm f = new WWWForm ();

		string family = "Coleccion";
		string command = "destroyRepeatedCards";

		Services.instance.GetService (family, command, f, DestroyRepeatedCardsCB);

	}

	public void CompletedAction()
	{
		WWWForm f = new WWWForm ();
		
		f.AddField("action", 1);
		
		string family = "Coleccion";
		string command = "getBonusCard";
		
		Services.instance.GetService (family, command, f, CompletedActionCB);
	}

	


	//////////////////////////////////Callbacks

	public void DestroyCardCB(SimpleJSON.JSONNode response)
	{
		// int.Parse throws if the reply lacks a numeric coins value, and it does so before any
		// coins or cards change.
		string reward = response ["Coleccion"] ["coins"].Value;
		User.instance.coins += int.Parse (reward);
		UserHeaderInfo.instance.UpdateCoins ();
		CardData card = User.instance.GetCard (cardIDSell);
		// The coins are already credited at this point, so a card missing locally skips only the
		// counter change and the view reload.
		if(card == null)
			return;

		card.ReduceCounter();

		CollectionController.instance.recarga ();

	}

	public void DestroyRepeatedCardsCB(SimpleJSON.JSONNode response)
	{
		string coins = response ["Coleccion"] ["coins"].Value;
		// Duplicates are trimmed locally before the coins are added, and the view reloads only
		// after both steps.
		User.instance.SetCardAsMinimalQuantity();
		User.instance.coins += int.Parse (coins);
		UserHeaderInfo.instance.UpdateCoins ();

		CollectionController.instance.recarga ();
	}


	public void CompletedActionCB(SimpleJSON.JSONNode response)
	{
		// Only this callback checks the reply status before using the payload.
		if(!Services.IsCorrectStatus(response["status"].AsInt))
			return;
		
		int playerID = response ["Coleccion"] ["player"].AsInt;
		
		if(playerID <= 0)
			return;	//si la carta que te dan es repetida vendrá a -1
		
		User.instance.AddPlayer(playerID,false);
		UIOverlayManager.CreateRewardMessage (playerID);
	}

}
