using UnityEngine;

public class RarityDontDestroy : MonoBehaviour {
	public static RarityDontDestroy instance;

	public enum Types {
		Pro,
		Star,
		Superstar,
		Legend,
		Mitica,
		SuperMitica
	}

	/// <summary>
	/// Sale price of a card of each rarity, indexed by Types.
	/// </summary>
	public int[] precios = new int[6];

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void SetPrice (Types tipo, int precio) {
		precios [(int)tipo] = precio;
	}
}
