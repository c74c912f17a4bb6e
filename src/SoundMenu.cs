/*
 * Persistent singleton holding a music volume; ReduceMusicVolume saves it and lowers it, and
 * RestoreMusicVolume puts the saved value back.
 */
using UnityEngine;

public class SoundMenu : MonoBehaviour {
	public static SoundMenu instance;

	public float volumenMusica = 1f;
	public float volumenReducido = 0.2f;
	float volumenGuardado;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void ReduceMusicVolume () {
		volumenGuardado = volumenMusica;
		volumenMusica = volumenReducido;
	}

	public void RestoreMusicVolume () {
		volumenMusica = volumenGuardado;
	}
}
