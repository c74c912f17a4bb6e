/*
 * Drives one board token. Init stores the card data and owner, computes the four side values once
 * through ConBonus, writes them to the labels and tints the background through ColorDe. The
 * getXAttack methods return those stored ints, so later changes to the card data do not reach
 * them. Movement, flip, highlight and wave effects run as coroutines on this object. ColorDe reads
 * GameManager.instance's two players, so Init and Flip need a GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A card placed on the board. Its side values include the cell's bonus; its colour is its
/// owner's.
/// </summary>
public class PlayerToken : MonoBehaviour {

	public Text txTop;
	public Text txBottom;
	public Text txLeft;
	public Text txRight;
	public RawImage cara;
	public Image fondo;
	public GameObject escudo;
	public GameObject cartaGrande;
	public GameObject onda;

	public Player owner;
	public bool isProtected;

	private CardData data;
	private int top, bottom, left, right;

	public void Init (CardData _data, Texture face, Player _owner, int bonus) {
		data = _data;
		owner = _owner;
		top = ConBonus (data.Top, bonus);
		bottom = ConBonus (data.Bottom, bonus);
		left = ConBonus (data.Left, bonus);
		right = ConBonus (data.Right, bonus);
		txTop.text = top.ToString ();
		txBottom.text = bottom.ToString ();
		txLeft.text = left.ToString ();
		txRight.text = right.ToString ();
		cara.texture = face;
		fondo.color = ColorDe (owner);
	}

	/// <summary>
	/// A bonus keeps the value within the configured token range; a friend's bonus match can arrive
	/// without a local configuration, and then the value is not clamped.
	/// </summary>
	static int ConBonus (int valor, int bonus) {
		SpecialMatchConfig config = Config.specialMatchConfig;
		// Example: side 9, bonus 2, a range of 1 to 10 gives 10; with bonus 0 the value comes back
		// unchanged even when it lies outside the range.
		if (bonus == 0 || config == null) {
			return valor + bonus;
		}
		return Mathf.Clamp (valor + bonus, config.valorTokenMin, config.valorTokenMax);
	}

	static Color ColorDe (Player p) {
		GameManager gm = GameManager.instance;
		int idHome = gm.userPlayer.GetTeamID ();
		// Reference equality: only GameManager's userPlayer gets the home colour; any other
		// Player, even one with the same team, gets the visitor colour computed against the home
		// team.
		if (p == gm.userPlayer) {
			return MELTANIAUtil.GetColorPrincipalTeam (idHome, true);
		}
		return MELTANIAUtil.GetColorVisitanteEnfrentamiento (idHome, gm.remotePlayer.GetTeamID ());
	}

	public void SetProtected (bool protegida) {
		isProtected = protegida;
		if (escudo != null) {
			escudo.SetActive (protegida);
		}
	}

	public int getTopAttack () {
		return top;
	}

	public int getBottomAttack () {
		return bottom;
	}

	public int getLeftAttack () {
		return left;
	}

	public int getRightAttack () {
		return right;
	}

	public CardData getData () {
		return data;
	}

	public void MoveTo (Vector3 destino) {
		StartCoroutine (Mover (destino));
	}

	IEnumerator Mover (Vector3 destino) {
		Vector3 origen = transform.position;
		// t grows by deltaTime/0.3 each frame, so the move lasts about 0.3 seconds; t can stop
		// short of 1, so the last line snaps to the exact destination.
		for (float t = 0f; t < 1f; t += Time.deltaTime / 0.3f) {
			transform.position = Vector3.Lerp (origen, destino, t);
			yield return null;
		}
		transform.position = destino;
	}

	public void ShowCard (GameObject celda) {
		if (cartaGrande != null) {
			cartaGrande.transform.position = celda.transform.position;
			cartaGrande.SetActive (true);
		}
	}

	public void HideCard () {
		if (cartaGrande != null) {
			cartaGrande.SetActive (false);
		}
	}

	/// <summary>
	/// Captured: turns over to the user's colour when haciaUsuario, else to the rival's.
	/// </summary>
	public void Flip (bool haciaUsuario) {
		GameManager gm = GameManager.instance;
		StartCoroutine (Girar (ColorDe (haciaUsuario ? gm.userPlayer : gm.remotePlayer)));
	}

	IEnumerator Girar (Color nuevo) {
		Vector3 escala = transform.localScale;
		// Squeezes the x scale to zero over about 0.2 s, swaps the colour while edge-on, then
		// grows back; the saved scale is restored at the end because the last step may fall short.
		for (float t = 0f; t < 1f; t += Time.deltaTime / 0.2f) {
			transform.localScale = new Vector3 (escala.x * (1f - t), escala.y, escala.z);
			yield return null;
		}
		fondo.color = nuevo;
		for (float t = 0f; t < 1f; t += Time.deltaTime / 0.2f) {
			transform.localScale = new Vector3 (escala.x * t, escala.y, escala.z);
			yield return null;
		}
		transform.localScale = escala;
	}

	public void Highlight (string side, bool enemigo) {
		// Any side string other than top, bottom or left falls through to the right label.
		Text t = side == "top" ? txTop : side == "bottom" ? txBottom : side == "left" ? txLeft : txRight;
		StartCoroutine (Resaltar (t, enemigo ? Color.red : Color.green));
	}

	IEnumerator Resaltar (Text t, Color c) {
		Color original = t.color;
		t.color = c;
		yield return new WaitForSeconds (1f);
		t.color = original;
	}

	public void ExpansiveWave () {
		if (onda != null) {
			StartCoroutine (Onda ());
		}
	}

	IEnumerator Onda () {
		onda.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		onda.SetActive (false);
	}
}
