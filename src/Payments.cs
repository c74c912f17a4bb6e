using UnityEngine;

public class Payments : MonoBehaviour {
	public static Payments instance;

	public enum TypeProduct {
		Offer,
		Pack,
		PackPremium,
		Tournament
	}

	/// <summary>
	/// True only while a purchase is under way; no purchase is started in this code.
	/// </summary>
	bool pagando;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public bool IsPaying () {
		return pagando;
	}
}
