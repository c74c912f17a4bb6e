/*
 * Builds the Game scene. A shaking camera, the BoardManager and the GameManager are linked to each
 * other. The board gets its two token templates, court images, 30 team logos, special-match
 * markers and a grid of cells. The GameManager gets the card template, both hand containers, a
 * sound source and an inactive final screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Game () {
		Camera camera = MainCamera ();
		// CameraShake is handed the camera it sits on, since it needs that reference as well as
		// its own GameObject.
		camera.gameObject.AddComponent<CameraShake> ().c = camera;

		BoardManager board = Add<BoardManager> ("Board");
		GameManager game = Add<GameManager> ("GameManager");
		// The board holds the GameManager directly, so it does not have to look it up.
		board.gameManager = game;
		board.tokenPrefab = TokenPrefab ("Token");
		board.tokenEnemyPrefab = TokenPrefab ("TokenEnemy");

		board.turnBoardBorder = Img ("TurnBorder", board.transform);
		board.mainCourt = Img ("Court", board.transform);
		// Imgs makes two of each, named with an index suffix, e.g. "PaintArea0" and "PaintArea1".
		// The court lines get only one.
		board.paintArea = Imgs ("PaintArea", 2, board.transform);
		board.overPaintArea = Imgs ("OverPaintArea", 2, board.transform);
		board.paintAreaLines = Imgs ("PaintAreaLine", 2, board.transform);
		board.threePointsLines = Imgs ("ThreePointsLine", 2, board.transform);
		board.courtLines = Imgs ("CourtLine", 1, board.transform);

		TeamLogoAdapter logo = Add<TeamLogoAdapter> ("TeamLogo", board.transform);
		logo.logos = new List<Sprite> ();
		// This gives a list of 30 sprites named Logo1 to Logo30, so list index i holds "Logo" + (i
		// + 1).
		for (int i = 1; i <= 30; i++) logo.logos.Add (new Sprite { name = "Logo" + i });
		board.teamLogoAdapter = logo;
		board.playOffLogotype = new Sprite { name = "PlayOff" };
		board.finalPlayOffLogotype = new Sprite { name = "FinalPlayOff" };

		// The parent marker and all three of its children start inactive.
		board.specialMatchCenter = Obj ("SpecialMatchCenter", board.transform, false);
		board.fastMatchCenter = Obj ("FastMatch", board.specialMatchCenter.transform, false);
		board.blockMatchCenter = Obj ("BlockMatch", board.specialMatchCenter.transform, false);
		board.bonusMatchCenter = Obj ("BonusMatch", board.specialMatchCenter.transform, false);

		List<Cell> cells = new List<Cell> ();
		// The grid size comes from the board's own rows and columns values, read here before any
		// of its Start runs.
		for (int row = 0; row < board.rows; row++) {
			for (int column = 0; column < board.columns; column++) {
				Cell cell = Add<Cell> ("Cell" + row + column, board.transform);
				cell.row = row;
				cell.column = column;
				// Cells are 110 units apart, with column 1 at x = 0 and the centre between rows 1
				// and 2 at y = 0. For example, row 0, column 0 gives (-110, -165), and row 3,
				// column 2 gives (110, 165).
				cell.transform.localPosition = new Vector3 ((column - 1) * 110f, (row - 1.5f) * 110f, 0f);
				cell.marcoGlow = Img ("Glow", cell.transform);
				cell.marcoBlock = Obj ("Block", cell.transform);
				cell.marcoBonus = Obj ("Bonus", cell.transform);
				cell.txBonus = Txt ("TxBonus", cell.marcoBonus.transform);
				cells.Add (cell);
			}
		}
		// The array is row-major, because it is filled in loop order: the cell for (row, column)
		// sits at index row * board.columns + column.
		board.cellList = cells.ToArray ();

		// The card template gets the same child texts, face and back as the reward cards in Home.
		game.cardPrefab = CardView (Prefab<CardUI> ("Card"));
		game.userHand = Obj ("UserHand").transform;
		game.remoteHand = Obj ("RemoteHand").transform;
		game.cardPlayedSound = game.gameObject.AddComponent<AudioSource> ();

		// The final screen is a scene root that starts inactive; its texts and button hang under
		// it.
		game.finalScreen = Obj ("FinalScreen", null, false);
		game.txResult = Txt ("Result", game.finalScreen.transform);
		game.txScore = Txt ("Score", game.finalScreen.transform);
		game.txCoins = Txt ("Coins", game.finalScreen.transform);
		game.doubleCoinsButton = Add<Button> ("DoubleCoins", game.finalScreen.transform).gameObject;
	}

	/// <summary>
	/// Creates count images under parent, each named name plus its index from 0, and returns them
	/// in index order.
	/// </summary>
	static List<Image> Imgs (string name, int count, Transform parent) {
		List<Image> list = new List<Image> ();
		for (int i = 0; i < count; i++) list.Add (Img (name + i, parent));
		return list;
	}

	/// <summary>
	/// Builds a token template with four edge texts, a face and a background. The shield, big card
	/// and wave children start inactive.
	/// </summary>
	static PlayerToken TokenPrefab (string name) {
		PlayerToken token = Prefab<PlayerToken> (name);
		token.txTop = Txt ("Top", token.transform);
		token.txBottom = Txt ("Bottom", token.transform);
		token.txLeft = Txt ("Left", token.transform);
		token.txRight = Txt ("Right", token.transform);
		token.cara = Add<RawImage> ("Face", token.transform);
		token.fondo = Img ("Background", token.transform);
		token.escudo = Obj ("Shield", token.transform, false);
		token.cartaGrande = Obj ("BigCard", token.transform, false);
		token.onda = Obj ("Wave", token.transform, false);
		return token;
	}
}
