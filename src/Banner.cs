/*
 * Keeps one banner object across scene loads and shows or hides it by toggling its GameObject.
 */
using UnityEngine;

public class Banner : MonoBehaviour {
	public static Banner instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void OcultarBanner () {
		gameObject.SetActive (false);
	}

	public void MostrarBanner () {
		gameObject.SetActive (true);
	}
}
