/*
 * Chooses and applies the blocked or bonus cells of a special-rule match. When additionalData is
 * null, distinct random cells are picked and, for bonus matches, given random non-zero bonuses;
 * otherwise the cells are rebuilt from a string in the layout GetBlockCellInfo or GetBonusCellInfo
 * produces. Setup calls start a fresh cell list each time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpecialRulesCellManager {

	public List<Cell> celdasReglasEspeciales;
	public BoardManager board;

	public SpecialRulesCellManager(BoardManager _board){
		board = _board;
	}

	//BLOCK_MATCH
	public void SetupBlockMatch(string additionalData=null){
		celdasReglasEspeciales = new List<Cell> ();
		if (additionalData == null) {
			SelectRandomCells (Config.specialMatchConfig.blockMatchaffectedCellsMax);
			ApplyBlockedCells ();
		} else {
			ApplyBlockedCellsFromRemote (additionalData);
		}
	}


	/// <summary>
	/// Keeps drawing until count distinct cells are collected.
	/// </summary>
	private void SelectRandomCells(int count){
		do {
			Cell c = board.GetRandomCell ();
			if(celdasReglasEspeciales.Contains(c) == false){
				celdasReglasEspeciales.Add (c);
			}
		} while (celdasReglasEspeciales.Count < count);
	}

	private void ApplyBlockedCells(){
		foreach(Cell c in celdasReglasEspeciales){
			c.SetBlocked ();
		}
	}

	private void ApplyBlockedCellsFromRemote(string additionalData){
		// Entries are "column,row" separated by ';'; empty entries, such as the one after a
		// trailing ';', and entries without exactly two fields are skipped.
		string[] blockedCells = additionalData.Split (';');
		foreach(string blockedCell in blockedCells){
			if (blockedCell.Equals (string.Empty) || blockedCell == null) {
				continue;
			}
			string[] blockedCellInfo = blockedCell.Split (',');
			if(blockedCellInfo.Length != 2){
				continue;
			}
			// Wire format is "column,row;".
			int column = int.Parse (blockedCellInfo [0]);
			int row = int.Parse (blockedCellInfo [1]);
			// GetCell takes row first, the reverse of the wire order.
			Cell c = board.GetCell (row, column);
			celdasReglasEspeciales.Add (c);
			c.SetBlocked ();
		}
	}

	//BONUS_MATCH
	public void SetupBonusMatch(string additionalData){
		celdasReglasEspeciales = new List<Cell> ();
		if (additionalData == null) {
			SelectRandomCells (Config.specialMatchConfig.bonusMatchaffectedCellsMax);
			SetRandomBonusesToCells ();
		} else {
			ApplyBonusCellsFromRemote (additionalData);
		}
	}



	/// <summary>
	/// The first cell gets a negative bonus in [-max, -1] and the second a positive one in [1,
	/// max], since Random.Range's integer upper bound is exclusive; later cells take any value in
	/// [-max, max], redrawn until non-zero. With max 3 this might give -2, 3, -1.
	/// </summary>
	private void SetRandomBonusesToCells(){
		bool hayBonusPos = false;
		bool hayBonusNeg = false;

		foreach(Cell c in celdasReglasEspeciales){
			do{
				if(hayBonusNeg == false){
					c.SetBonus (Random.Range (-Config.specialMatchConfig.bonusMatchMaxBonus, 0));
					hayBonusNeg = true;					
				}else if(hayBonusPos == false){
					c.SetBonus (Random.Range (1, Config.specialMatchConfig.bonusMatchMaxBonus+1));
					hayBonusPos = true;					
				}else{
					c.SetBonus (Random.Range (-Config.specialMatchConfig.bonusMatchMaxBonus, Config.specialMatchConfig.bonusMatchMaxBonus+1));
				}
			
			}while(c.GetBonus()==0);
		}
	}

	private void ApplyBonusCellsFromRemote(string additionalData){
		string[] bonusCells = additionalData.Split (';');
		foreach(string bonusCell in bonusCells){
			if (bonusCell.Equals (string.Empty) || bonusCell == null) {
				continue;
			}
			string[] bonusCellInfo = bonusCell.Split (',');
			if(bonusCellInfo.Length != 3){
				continue;
			}
			int column = int.Parse (bonusCellInfo [0]);
			int row = int.Parse (bonusCellInfo [1]);
			int bonus=int.Parse(bonusCellInfo[2]);
			Cell c = board.GetCell (row, column);
			celdasReglasEspeciales.Add (c);
			c.SetBonus (bonus);
		}
	}

	public string GetBlockCellInfo(){
		string cellInfo = string.Empty;
		foreach(Cell c in celdasReglasEspeciales){
			// Two cells at column 2 row 1 and column 0 row 3 give "2,1;0,3;".
			cellInfo += c.column + "," + c.row + ";";
		}

		return cellInfo;
	}

	public string GetBonusCellInfo(){
		string cellInfo = string.Empty;
		foreach(Cell c in celdasReglasEspeciales){
			// Same layout with the bonus as a third field, for example "1,0,-2;".
			cellInfo += c.column + "," + c.row + "," + c.GetBonus() + ";";
		}

		return cellInfo;
	}

}
