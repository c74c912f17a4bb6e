/*
 * Builds the Home scene. A camera and canvas hold the coin header, the collection list with its
 * row template, the daily-rewards button, the friends button and the daily-reward overlay. The
 * overlay is the largest part. It carries a team-logo adapter and its controller on one object,
 * plus header, waiting, finished, mission, replace and collect blocks. The mission and replace
 * blocks each hold three mission rows built by MissionRow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Home () {
		MainCamera ();
		Transform canvas = Add<Canvas> ("Canvas").transform;

		UserHeaderInfo header = Add<UserHeaderInfo> ("UserHeaderInfo", canvas);
		header.txCoins = Txt ("Coins", header.transform);
		// Here the notice object is created active.
		header.dailyRewardsAviso = Obj ("DailyRewardsAviso", header.transform);

		CollectionController collection = Add<CollectionController> ("Collection", canvas);
		collection.container = Obj ("Content", collection.transform).transform;
		// CollectionController.recarga instantiates this text template under container once for
		// each owned card.
		collection.filaPrefab = Prefab<Text> ("Fila");

		Add<DailyRewardsHomeButton> ("DailyRewardsButton", canvas);
		// The friends button's animation ends in the GoFriends event.
		Add<AnimationEvent> ("FriendsButton", canvas);
		DailyRewardOverlay (canvas);
	}

	/// <summary>
	/// Builds the overlay under the canvas and fills every field of its controller before
	/// returning, so the whole tree exists when the controller runs.
	/// </summary>
	static void DailyRewardOverlay (Transform canvas) {
		GameObject go = Obj ("DailyRewardOverlay", canvas);
		// The logo sits on the overlay itself, before the controller, so it is awake when the first OnEnable sets it.
		TeamLogoAdapter logo = go.AddComponent<TeamLogoAdapter> ();
		logo.logos = new List<Sprite> ();
		// The sprites are named logo_1 to logo_30.
		for (int team = 1; team <= 30; team++) logo.logos.Add (new Sprite { name = "logo_" + team });
		DailyRewardOverlayController o = go.AddComponent<DailyRewardOverlayController> ();
		Transform t = go.transform;
		o.logo = logo;

		o.goHeader = Obj ("Header", t);
		o.txHeaderTitle = Txt ("Title", o.goHeader.transform);
		o.btnClose = Obj ("Close", t);
		// Two images are tintable: the overlay's background and the frame inside the header.
		o.ElementosTintables = new Image[] { Img ("Fondo", t), Img ("Marco", o.goHeader.transform) };

		o.WaitingBlock = Obj ("Waiting", t);
		o.txTiempoRestanteEspera = Txt ("TiempoRestante", o.WaitingBlock.transform);

		// Every block is created active; none is hidden at build time.
		o.Finished1Block = Obj ("Finished", t);

		o.MisionesBlock = Obj ("Misiones", t);
		Transform m = o.MisionesBlock.transform;
		o.mision1 = MissionRow ("Mision1", m);
		o.mision2 = MissionRow ("Mision2", m);
		o.mision3 = MissionRow ("Mision3", m);
		o.goReemplazar = Obj ("Reemplazar", m);
		o.goReemplazarWaiting = Obj ("ReemplazarWaiting", m);
		o.txReemplazarTime = Txt ("Time", o.goReemplazarWaiting.transform);
		o.goRewardsFull = Obj ("RewardsFull", m);
		o.goRewardsHalf = Obj ("RewardsHalf", m);
		o.txRewardText = Txt ("RewardText", m);
		// The mission block's reward card sits under RewardsFull and is given its text, face and
		// back children by CardView.
		o.cartaRecompensa = CardView (Add<CardUI> ("Carta", o.goRewardsFull.transform));

		o.ReemplazarBlock = Obj ("ReemplazarBlock", t);
		Transform r = o.ReemplazarBlock.transform;
		o.mision1Reemplazar = MissionRow ("Reemplazar1", r);
		o.mision2Reemplazar = MissionRow ("Reemplazar2", r);
		o.mision3Reemplazar = MissionRow ("Reemplazar3", r);

		o.RecogerBlock = Obj ("Recoger", t);
		Transform g = o.RecogerBlock.transform;
		// The collect block reuses the names RewardsFull, RewardsHalf, RewardText and Carta under
		// its own parent, so the two sets differ only by their parent.
		o.goRewardsFullRecoger = Obj ("RewardsFull", g);
		o.goRewardsHalfRecoger = Obj ("RewardsHalf", g);
		o.txRewardTextRecoger = Txt ("RewardText", g);
		o.cartaRecompensaRecoger = CardView (Add<CardUI> ("Carta", o.goRewardsFullRecoger.transform));
	}

	/// <summary>
	/// Builds one mission row under parent. It has title, progress and reward texts, a background,
	/// three stars, a fixed special background colour, a tick and a selection arrow.
	/// </summary>
	static ItemListadoMisiones MissionRow (string name, Transform parent) {
		ItemListadoMisiones row = Add<ItemListadoMisiones> (name, parent);
		Transform t = row.transform;
		row.txTitulo = Txt ("Titulo", t);
		row.txProgreso = Txt ("Progreso", t);
		row.txReward = Txt ("Reward", t);
		row.background = Img ("Background", t);
		row.stars = new GameObject[] { Obj ("Star1", t), Obj ("Star2", t), Obj ("Star3", t) };
		row.backColorEspecial = new Color (0.85f, 0.65f, 0.1f, 1f);
		row.tickCompletado = Obj ("Tick", t);
		row.flechaSeleccion = Obj ("Flecha", t);
		return row;
	}
}
