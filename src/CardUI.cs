using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card in a hand (or shown as a reward). A hidden card shows its back; a locked one cannot be
/// played by dropping it.
/// </summary>
public class CardUI : MonoBehaviour {

	public Text txTop;
	public Text txBottom;
	public Text txLeft;
	public Text txRight;
	public Text txNombre;
	public RawImage cara;
	public GameObject dorso;

	private CardData data;
	private Player owner;
	private bool bloqueada;

	public void Init (CardData _data, bool oculta, bool _bloqueada) {
		data = _data;
		bloqueada = _bloqueada;
		SetTexto (txTop, data.Top);
		SetTexto (txBottom, data.Bottom);
		SetTexto (txLeft, data.Left);
		SetTexto (txRight, data.Right);
		if (txNombre != null) {
			txNombre.text = data.Name;
		}
		if (cara != null) {
			cara.texture = FaceLoader.instance.GetPlayerfaceTexture (data.Id);
		}
		if (dorso != null) {
			dorso.SetActive (oculta);
		}
	}

	static void SetTexto (Text t, int valor) {
		if (t != null) {
			t.text = valor.ToString ();
		}
	}

	public void SetOwner (Player p) {
		owner = p;
	}

	public Player GetOwner () {
		return owner;
	}

	public CardData getCardData () {
		return data;
	}

	public int getTopAttack () {
		return data.Top;
	}

	public int getBottomAttack () {
		return data.Bottom;
	}

	public int getLeftAttack () {
		return data.Left;
	}

	public int getRightAttack () {
		return data.Right;
	}

	/// <summary>
	/// Drop handler: plays the card on the cell the drag left selected in BoardManager.
	/// </summary>
	public void OnEndDrag () {
		if (bloqueada) {
			return;
		}
		BoardManager.instance.PlayCard (this);
	}
}
