/*
 * Persistent singleton that maps a division number to a display color through configured ranges.
 * It also reports whether a division is the top one and whether it shows a popup. Awake keeps the
 * object across scenes and publishes it as instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;


public class DivisionManager : MonoBehaviour {
	public static DivisionManager instance;

	[System.Serializable]
	public struct ColorDivisionRange{
		public int min;
		public int max;
		public Color color;

	}

	public List<ColorDivisionRange> rangeDivision;

	[Tooltip("Divisiones en las que al subir por primera vez mostraremos un popup tutorial")]
	public int[] divisionesConPopup;

	void Awake () {
		DontDestroyOnLoad (this);
		instance = this;
	}

	public Color GetColor(int userDivision){
		foreach (var item in rangeDivision) {
			// A range matches only when max <= division <= min. For example, with min 10 and max
			// 5, division 7 matches, but with min 5 and max 10 it is skipped.
			if(item.max > userDivision || item.min < userDivision){
				continue;
			}

			return item.color; 
		}
		// With no match, the result is an all-zero, fully transparent color.
		return new Color ();
	}

	public bool IsMaxDivision(int userDivision){
		// Division 0 counts as the top division.
		if(userDivision == 0)
			return true;

		return false;
	}

	public bool IsMaxRange (int userDivision) {
		// Applies the same max <= division <= min test to the last range only, and throws if the
		// list is empty.
		ColorDivisionRange range = rangeDivision[rangeDivision.Count-1];

		if(range.max <= userDivision && range.min >= userDivision){
			return true;
		}

		return false;
	}

	public bool IsDivisionConPopup (int userDivision) {
		// Throws if divisionesConPopup is null.
		return divisionesConPopup.Contains(userDivision);
	}
}
