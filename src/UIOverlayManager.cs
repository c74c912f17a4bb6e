using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives in the Loading scene and keeps the overlay prefabs; each overlay is created at the root of
/// the active scene, so loading another scene removes it.
/// </summary>
public class UIOverlayManager : MonoBehaviour {
	public static UIOverlayManager instance;

	public Text errorOverlayPrefab;
	public UIOverlayHasSidoRetado retoPrefab;
	public Text rewardMessagePrefab;
	public GameObject spinnerPrefab;

	GameObject spinner;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static void CreateErrorOverlay (string mensaje) {
		Instantiate (instance.errorOverlayPrefab).text = mensaje;
	}

	public static void CrearOverlayReto (FacebookFriendData friendData, string idFB) {
		UIOverlayHasSidoRetado reto = Instantiate (instance.retoPrefab);
		reto.PonerNombreUsuario (friendData.name);
		reto.PonerRango (friendData.division);
		reto.SetFBID (idFB);
	}

	public static void CreateRewardMessage (int playerId) {
		Instantiate (instance.rewardMessagePrefab).text = CardRepository.Instance.GetCardData (playerId).Name;
	}

	/// <summary>
	/// seconds 0 keeps the spinner until DestroySpinner.
	/// </summary>
	public static void CreateTimedSpinner (float seconds = 10f) {
		instance.CancelInvoke ("QuitarSpinner");
		if (instance.spinner == null) {
			instance.spinner = Instantiate (instance.spinnerPrefab);
		}
		if (seconds > 0f) {
			instance.Invoke ("QuitarSpinner", seconds);
		}
	}

	public static void DestroySpinner () {
		instance.QuitarSpinner ();
	}

	void QuitarSpinner () {
		CancelInvoke ("QuitarSpinner");
		if (spinner != null) {
			Destroy (spinner);
		}
		spinner = null;
	}
}
