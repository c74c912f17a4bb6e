/*
 * Runs a rows-by-columns card board: cells are indexed into a matrix at Start, a card played onto
 * the selected cell becomes a PlayerToken, and ResolvePlay compares its side values with each
 * orthogonal neighbour to flip and score captured tokens. PlayCard drives one turn in a fixed
 * order: place the token, resolve captures, update protection, recolour the turn border, hand the
 * play to the game manager, end the turn and check whether the board is full. SetInitialBorder and
 * SetCourtColors paint the border, court and special-match centres from the match context, and the
 * static instance gives classes such as BotAI access to the board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class BoardManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is only usable once this component has woken.
	/// </summary>
	public static BoardManager instance;

	public Cell[] cellList;
	public PlayerToken tokenPrefab;
	public PlayerToken tokenEnemyPrefab;

	public GameManager gameManager;

	public TeamLogoAdapter teamLogoAdapter;
	public Image turnBoardBorder;
	public Sprite playOffLogotype;
	public Sprite finalPlayOffLogotype;

	public int rows = 4;
	public int columns = 3;

	public bool isMouseDown;

	/// <summary>
	/// Indexed [row, column] and built in Start from cellList, so every position in rows by columns
	/// needs a cell or full-board loops such as IsBoardFull reach a null.
	/// </summary>
	protected Cell[,] cellMatrix;
	protected Cell selectedCell;

	/// <summary>
	/// Cleared by the first successful PlayCard, which protects that first token.
	/// </summary>
	public bool isFirstPlay = true;

	/// <summary>
	/// Token from the first play; it stays protected through the next play's capture check and is
	/// released right after it.
	/// </summary>
	private PlayerToken protectedToken;


	private Color colorHome;
	private Color colorRemote;

	/// <summary>
	/// True while the home colour shows on the turn border; toggled once per play by
	/// ChangeBoardTurnBorderCoroutine.
	/// </summary>
	private bool homeTurn;

	#region Court Elements

	private PlayerToken selectedToken;

	[Header("Court Elements")]
	public List<Image> paintArea;
	public List<Image> overPaintArea;
	public Image mainCourt;
	public List<Image> paintAreaLines;
	public List<Image> threePointsLines;
	public List<Image> courtLines;


	#endregion

	#region Special Match Config
	[Header("Special Match Config")]
	public GameObject specialMatchCenter;

	public GameObject fastMatchCenter;
	public GameObject blockMatchCenter;
	public GameObject bonusMatchCenter;

	/// <summary>
	/// Holds the card at index 0 and its target cell at index 1 when a card arrives before the game
	/// has started.
	/// </summary>
	List<UnityEngine.Object> pendingCard;

	public SpecialRulesCellManager celdasReglasEspeciales;

	#endregion



	void Awake() {
		instance = this;
	}
	// Use this for initialization
	void Start() {
		cellMatrix = new Cell[rows, columns];
		isFirstPlay = true;
		foreach (Cell c in cellList) {
			// Each cell's own row and column decide its slot, so a cell with indices outside rows
			// or columns throws here.
			cellMatrix[c.row, c.column] = c;
		}
		// Created after the matrix exists, since its random cell picks go through GetRandomCell.
		celdasReglasEspeciales = new SpecialRulesCellManager(this);
	}

	/// <summary>
	/// A cell counts as filled when it holds a token or is blocked, so a block match can end with
	/// fewer tokens than cells.
	/// </summary>
	public bool IsBoardFull() {
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {

				if (cellMatrix[i, j].IsAvailable()) {
					return false;
				}
			}
		}
		return true;
	}

	private void AddPendingCard(CardUI c,Cell cell){
		if (pendingCard == null) {
			pendingCard=new List<UnityEngine.Object>();
		}
		pendingCard = new List<UnityEngine.Object>();
		pendingCard.Add (c);
		pendingCard.Add (cell);

	}

	/// <summary>
	/// Replays the card stored by AddPendingCard once and then forgets it; does nothing when none
	/// is stored.
	/// </summary>
	public void PlayPendingCards(){
		if (pendingCard == null) {
			return;
		}
		PlayCard ((CardUI)pendingCard[0],(Cell)pendingCard[1]);
		pendingCard = null;
	}

	public bool PlayCard(CardUI c, Cell cell = null) {

		//Required for remote matches
		if (cell != null) {
			// An explicit cell replaces the current selection, so a play chosen elsewhere lands on
			// that cell rather than on the last locally selected one.
			selectedCell = cell;
		}

		// Any failed check leaves the board untouched and returns false; before the game starts
		// the card is also queued for PlayPendingCards.
		if (selectedCell == null || !selectedCell.IsAvailable () || !gameManager.IsPlayerTurn(c.GetOwner())) {
			if (!gameManager.gameStarted) {
				AddPendingCard (c, cell);
				return false;
			}
			return false;
		}
		StartCoroutine(gameManager.PlayCardPlayedSound ());

	    // The prefab depends on whether the owner is the local user, and the rotation is copied
	    // from that same prefab.
	    PlayerToken pt = Instantiate(getCorrectPrefab(c.GetOwner()));
		pt.transform.rotation = getCorrectPrefab (c.GetOwner()).transform.rotation;
		pt.Init(c.getCardData(), FaceLoader.instance.GetPlayerfaceTexture(c.getCardData().Id),c.GetOwner(), selectedCell.GetBonus());
		Vector3 p = selectedCell.GetWorldPosition();
		// Spawned 12 units along z from the cell and moved onto it by MoveTo.
		pt.transform.position = new Vector3 (p.x, p.y,p.z-12f);
		pt.MoveTo(p);

		selectedCell.setPlayerToken(pt);

		selectedCell.SetUnselected();
		c.GetOwner().DestroyCard(c);


		bool someoneWon = ResolvePlay(selectedCell);
		// Protection changes only after ResolvePlay, so the first token is still protected while
		// the second play resolves and cannot be flipped by it; every later play releases it
		// again.
		if (isFirstPlay) {
			pt.SetProtected (true);
			isFirstPlay = false;
			protectedToken = pt;
		} else {
			pt.SetProtected (false);
			protectedToken.SetProtected (false);
		}

		pt.ExpansiveWave ();
		// When something was captured the border change waits 1.7 seconds inside the coroutine.
		ChangeBoardTurnBorder (homeTurn, someoneWon);

		// Checked before EndTurn, while the turn still belongs to the player who just played.
		if (!gameManager.IsPlayerTurn (gameManager.remotePlayer)) {
			gameManager.PlayCard (c, selectedCell);
		}

		gameManager.EndTurn();


		if (IsBoardFull()) {
			gameManager.ShowFinalScreen();
		}

		return true;
	}

	public void ChangeBoardTurnBorder(bool homeTurn, bool flipped=false){
		StartCoroutine (ChangeBoardTurnBorderCoroutine (flipped));
	}

	/// <summary>
	/// Each run toggles homeTurn, so the border alternates once per play.
	/// </summary>
	IEnumerator ChangeBoardTurnBorderCoroutine(bool flipped){
		if (flipped) {
			yield return new WaitForSeconds (1.7f);
		}
		this.homeTurn = !this.homeTurn;
		SetBorderBoardColor ();
	}

	/// <summary>
	/// Needs both players in gameManager to have team IDs: the home colour comes from the user's
	/// team, the remote colour from both teams together, and the starting team picks the logo and,
	/// outside tournaments and special rules, the court colours.
	/// </summary>
	public void SetInitialBorder(bool _homeTurn){
		int idHome = gameManager.userPlayer.GetTeamID ();
		int idRemote = gameManager.remotePlayer.GetTeamID ();

		colorHome = MELTANIAUtil.GetColorPrincipalTeam(idHome,true);
		colorRemote = MELTANIAUtil.GetColorVisitanteEnfrentamiento (idHome, idRemote);
		int idStartingTeam = _homeTurn ? idHome : idRemote;


		homeTurn = _homeTurn;

		if (!IsTournamentMatch()) {


			if (gameManager.specialRule == SpecialRule.NONE) {
				teamLogoAdapter.Setup (idStartingTeam);
			} else {

				switch (gameManager.specialRule) {
				case SpecialRule.FAST_MATCH:
					specialMatchCenter.SetActive (true);
					fastMatchCenter.SetActive (true);
					break;
				case SpecialRule.BLOCK_MATCH:
					specialMatchCenter.SetActive (true);
					blockMatchCenter.SetActive (true);
					break;
				case SpecialRule.BONUS_MATCH:
					specialMatchCenter.SetActive (true);
					bonusMatchCenter.SetActive (true);
					break;
				default:
					break;
				}
					
			}


		}

		SetBorderBoardColor();

		SetCourtColors(idStartingTeam);
	}

	private bool IsTournamentMatch(){
		return PhotonManager.IsTournamentMatch ();
	}




	/// <summary>
	/// Colour source: tournament final or other playoff round first, then a special rule, then the
	/// given team. Cells show their block and bonus frames at the end, so special-rule cells must
	/// be set up before this runs.
	/// </summary>
	private void SetCourtColors(int idHome) {

		MELTANIAUtil.TeamConfiguration courtTeamConfiguration;

		if (!IsTournamentMatch()) {
			if (gameManager.specialRule != SpecialRule.NONE) {
				courtTeamConfiguration = MELTANIAUtil.GetSpecialMatchCourtColors (gameManager.specialRule);
			} else {
				courtTeamConfiguration = MELTANIAUtil.GetTeamConfiguration (idHome);
			}
		} else {

			if (Tournament.round == TournamentRound.final) {
				courtTeamConfiguration = MELTANIAUtil.GetFinalPlayoffCourtColors ();

			} else {
				courtTeamConfiguration = MELTANIAUtil.GetPlayoffCourtColors ();

			}
		}

		SetColor (mainCourt, courtTeamConfiguration.courtColor);
		foreach (Image i in paintArea) {
			SetColor (i, courtTeamConfiguration.paintAreaColor);
		}

		foreach (Image i in overPaintArea) {
			SetColor (i, courtTeamConfiguration.overPaintAreaColor);
		}
			
		foreach (Image i in paintAreaLines) {
			SetColor (i, courtTeamConfiguration.paintLinesColor);
		}

		foreach (Image i in threePointsLines) {
			SetColor (i, courtTeamConfiguration.threePointsLineColor);
		}
		foreach (Image i in courtLines) {
			SetColor (i, courtTeamConfiguration.paintLinesColor);
		}




		Cell c;
		int rowCount = cellMatrix.GetLength (0);
		int columnCount = cellMatrix.GetLength (1);
		for (int i = 0; i < rowCount; i++) {
			for (int j = 0; j < columnCount; j++) {
				c = cellMatrix [i, j];
				c.ShowMarcosEspeciales ();
			}
		}

	}



	/// <summary>
	/// A null colour hides the image instead of recolouring it, so a configuration can leave a
	/// court element out.
	/// </summary>
	private void SetColor(Image imageTarget, string hexadecimalColor) {

		if (hexadecimalColor == null) {
			imageTarget.gameObject.SetActive (false);
		} else {
			imageTarget.color = MELTANIAUtil.GetColor (hexadecimalColor);
		}


	}

	/// <summary>
	/// The final round gets the final logotype at 474 by 245, every other round the playoff one at
	/// 455 by 172.
	/// </summary>
	public void SetupPlayoffLogotype(){

		if (Tournament.round == TournamentRound.final) {
			teamLogoAdapter.GetComponent<Image> ().sprite = finalPlayOffLogotype;
			teamLogoAdapter.GetComponent<RectTransform> ().sizeDelta = new Vector2 (474, 245);

		} else {
			teamLogoAdapter.GetComponent<Image> ().sprite = playOffLogotype;
			teamLogoAdapter.GetComponent<RectTransform> ().sizeDelta = new Vector2 (455, 172);	
		}
	}

	private void SetBorderBoardColor(){
		turnBoardBorder.color = homeTurn ? colorHome : colorRemote;
	}



	/// <summary>
	/// Chosen by equality with the user player, so any other owner gets the enemy prefab.
	/// </summary>
	private PlayerToken getCorrectPrefab(Player p){
		if(p.Equals(gameManager.userPlayer)){
			return tokenPrefab;
		}else{
			return tokenEnemyPrefab;
		}
	}

	private bool isRotateNeeded(Player p){
		if(p.Equals(gameManager.userPlayer)){
			return false;
		}else{
			return true;
		}
	}

	private bool isFlipToEnemy(Player p){
		if (p.Equals (gameManager.userPlayer)) {
			return false;
		} else {
			return true;
		}
	}


	/// <summary>
	/// Resolves the play and launches the play animations
	/// </summary>
	/// <returns><c>true</c>, if play was resolved or false if nothing happened.</returns>
	/// <param name="c">C.</param>
	public bool ResolvePlay(Cell c){
		

		// Each neighbour that MatchTwoCells says is beaten is counted, highlighted, scores one
		// point for the attacker, is flipped and changes owner; beating two of three neighbours
		// gives nPlayerCardFlipped 2.
		List<Cell> neighbors =  getNeighbours (c);
		PlayerToken defender;
		int nPlayerCardFlipped = 0;
		foreach(Cell cell in neighbors){

			if (MatchTwoCells (c, cell)) {
				defender = cell.getPlayerToken ();
				if (defender != null) {
					nPlayerCardFlipped++;
					HighlightPlay (c.getPlayerToken (), c, cell);
					c.getPlayerToken ().owner.scorePoint (1);
					// The flip direction depends on the defender's owner, so it must be read
					// before the owner is reassigned below.
					if (cell.getPlayerToken ().owner.GetType () == typeof(UserPlayer)) {
						cell.getPlayerToken ().Flip (false);
					} else {
						cell.getPlayerToken ().Flip(true);
					}
					cell.getPlayerToken ().owner = c.getPlayerToken ().owner;
					defender = null;
				}

			}

		}

		// Two and three captures are reported as separate flags; other counts raise neither.
		gameManager.UpdateMatchStats (nPlayerCardFlipped == 2, nPlayerCardFlipped == 3);
		gameManager.PlayPlayAnimations (nPlayerCardFlipped,c.getPlayerToken().getData().Rarity);
		if (nPlayerCardFlipped > 0) {
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Directions are seen from the attacker: a defender in a higher row is top, a lower row
	/// bottom. Neighbours are orthogonal, so one branch fires; the flag is true when the attacker
	/// belongs to the remote player.
	/// </summary>
	public virtual void HighlightPlay(PlayerToken pt,Cell attackerCell, Cell defenderCell){
		if (attackerCell.row > defenderCell.row) {
			pt.Highlight ("bottom", (pt.owner).Equals(gameManager.remotePlayer));
		}
		if (attackerCell.row < defenderCell.row) {
			pt.Highlight ("top", (pt.owner).Equals(gameManager.remotePlayer));
		}
		if (attackerCell.column > defenderCell.column) {
			pt.Highlight ("left", (pt.owner).Equals(gameManager.remotePlayer));
		}
		if (attackerCell.column < defenderCell.column) {
			pt.Highlight ("right", (pt.owner).Equals(gameManager.remotePlayer));
		}

	}

	/// <summary>
	/// Only orthogonal cells inside the grid: corner (0,0) on a 4 by 3 board yields (1,0) and
	/// (0,1), an edge cell three, an inner cell four.
	/// </summary>
	public List<Cell> getNeighbours(Cell c){
		List<Cell> neighbours = new List<Cell> ();
		if (c.row > 0) {
			neighbours.Add (cellMatrix [c.row-1, c.column]);
		}
		if (c.row < rows-1) {
			neighbours.Add (cellMatrix [c.row+1, c.column]);
		}
		if (c.column > 0) {
			neighbours.Add (cellMatrix [c.row, c.column-1]);
		}
		if (c.column < columns-1) {
			neighbours.Add (cellMatrix [c.row, c.column+1]);
		}

		return neighbours;
	}

	/// <summary>
	/// Bottom means the lower row index and top the higher one, matching the attack sides used by
	/// MatchTwoCells.
	/// </summary>
	public Cell getBottomNeighbour(Cell c){
		if (c.row > 0) {
			return cellMatrix[c.row -1,c.column];
		}
		return null;
	}

	public Cell getTopNeighbour(Cell c){
		if(c.row < rows-1){
			return cellMatrix [c.row + 1, c.column];
		}
		return null;
	}

	public Cell getLeftNeighbour(Cell c){
		if(c.column > 0){
			return cellMatrix [c.row, c.column-1];
		}
		return null;
	}

	public Cell getRightNeighbour(Cell c){
		if(c.column < columns-1){
			return cellMatrix [c.row, c.column + 1];
		}
		return null;
	}

	/// <summary>
	/// Empty, protected or same-owner defenders never lose. Otherwise the attacker's side facing
	/// the defender must be strictly greater than the defender's opposite side: attacker at row 1,
	/// defender at row 2 compares attacker top with defender bottom, so 5 against 5 keeps the
	/// defender.
	/// </summary>
	public bool MatchTwoCells(Cell attacker, Cell defender){


		if (defender.getPlayerToken () == null || defender.getPlayerToken().isProtected) {
			return false;
		}



		if (defender.getPlayerToken().owner.Equals(attacker.getPlayerToken().owner)) {
			return false;
		}

		if (attacker.row < defender.row) {
			return attacker.getPlayerToken().getTopAttack() > defender.getPlayerToken().getBottomAttack();
		} else if (attacker.row > defender.row) {
			return attacker.getPlayerToken().getBottomAttack() > defender.getPlayerToken().getTopAttack();
		} else if (attacker.column < defender.column) {
			return attacker.getPlayerToken().getRightAttack() > defender.getPlayerToken().getLeftAttack();
		} else if (attacker.column > defender.column) {

			return attacker.getPlayerToken().getLeftAttack() > defender.getPlayerToken().getRightAttack();
		}

		return true;
	}

	/// <summary>
	/// Row-major scan; null when every cell is taken or blocked.
	/// </summary>
	public Cell GetFirstEmptyCell(){
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {

				if (cellMatrix[i, j].IsAvailable()) {
					return cellMatrix[i, j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Ten random tries, then the row-major scan, so the result is null only when no cell is
	/// available.
	/// </summary>
	public Cell GetRandomCell(){
		int intentos = 10;
		do {
			int i = UnityEngine.Random.Range (0, cellMatrix.GetLength (0));
			int j = UnityEngine.Random.Range (0, cellMatrix.GetLength (1));
			if (cellMatrix [i, j].IsAvailable ()) {
				return cellMatrix [i, j];
			}
		} while (--intentos > 0);

		return GetFirstEmptyCell ();

	}

	public Cell GetCell (int i, int j) {
		return cellMatrix [i, j];
	}

	/// <summary>
	/// Selecting the current cell again does nothing; otherwise the previous cell is unhighlighted
	/// first, so at most one cell glows.
	/// </summary>
	public virtual void SetSelectedCell (Cell newSelected) {
		if (selectedCell == newSelected) {
			return;
		}

		if (selectedCell != null) {
			selectedCell.SetUnselected ();
		}

		selectedCell = newSelected;
		selectedCell.SetSelected ();
	}

	public virtual void ClearSelectedCell () {
		if (selectedCell != null) {
			selectedCell.SetUnselected ();
		}
		selectedCell = null;
	}

	public Cell GetSelectedCell () {
		return selectedCell;
	}

}
