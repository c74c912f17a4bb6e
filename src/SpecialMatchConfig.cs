/*
 * Holds tuning for special match types read from a JSON node: per-mode division and probability
 * data for fast, block, bonus and chain matches, plus a few numeric limits. A null node leaves the
 * field defaults in place and the four SpecialMatchData values zeroed. Otherwise, every listed
 * value is replaced by what the node holds.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class SpecialMatchConfig {
	public int fastMatchTurnTime = 12;
	public int blockMatchaffectedCellsMax = 2;
	public int bonusMatchaffectedCellsMax = 4;
	public int bonusMatchMaxBonus = 2;

	public SpecialMatchData fastMatchData;
	public SpecialMatchData blockMatchData;
	public SpecialMatchData bonusMatchData;
	public SpecialMatchData chainMatchData;

	/// <summary>
	/// Not read from JSON, so these keep 0 and 11.
	/// </summary>
	public int valorTokenMin;
	public int valorTokenMax = 11;

	public SpecialMatchConfig ( JSONNode data ) {
		if(data == null)
			return;

		fastMatchData = new SpecialMatchData (data ["fast_match"]);
		blockMatchData = new SpecialMatchData (data ["block_match"]);
		bonusMatchData = new SpecialMatchData (data ["bonus_match"]);
		chainMatchData = new SpecialMatchData (data ["chain_match"]);

		// Once a node is given, these values overwrite the field defaults unconditionally.
		fastMatchTurnTime = data ["fast_match"]["turn_time"].AsInt;
		blockMatchaffectedCellsMax = data ["block_match"]["affected_cells_max"].AsInt;
		bonusMatchaffectedCellsMax = data ["bonus_match"]["affected_cells_max"].AsInt;
		bonusMatchMaxBonus = data ["bonus_match"]["max_bonus"].AsInt;
	}

	/// <summary>
	/// Reads one mode's min_division and probability keys.
	/// </summary>
	public struct SpecialMatchData {
		public int minDivision;
		public float probability;

		public SpecialMatchData ( JSONNode data ) {
			minDivision = data ["min_division"].AsInt;
			probability = data ["probability"].AsFloat;
		}
	}
}
