/*
 * One board square: it holds the placed token, a blocked flag and a bonus, shows a selection glow
 * in the user's franchise colour, and shows the token's card while pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cell : MonoBehaviour {

	public Image marcoGlow;
	public GameObject marcoBlock;
	public GameObject marcoBonus;

	public Text txBonus;
	public int row;
	public int column;

	private PlayerToken token;

	private int bonus = 0;
	private bool blocked = false;

	// Use this for initialization
	void Start () {
		SetUnselected ();
		if (marcoBlock != null) {
			marcoBlock.SetActive (false);
		}
		if (marcoBonus != null) {
			marcoBonus.SetActive (false);
		}
	}


	public void SetSelected() {
		Color c = MELTANIAUtil.GetColorFieldSelected (User.instance.GetFranchiseID());
		marcoGlow.gameObject.SetActive (true);
		marcoGlow.color = c;
	}

	public void SetUnselected() {
		marcoGlow.gameObject.SetActive (false);
	}

	public void setPlayerToken(PlayerToken p){
		token = p;
	}

	public PlayerToken getPlayerToken(){
		return token;
	}

	/// <summary>
	/// Blocked cells count as occupied both for placing cards and for IsBoardFull.
	/// </summary>
	public bool IsAvailable(){
		return token == null && !blocked;
	}

	public void OnPointerDown() {
		if (token != null) {
			getPlayerToken().ShowCard(gameObject);
		}
	}

	public void OnPointerUp() {
		if (token != null) {
			getPlayerToken().HideCard();
		}
	}

	public Vector3 GetWorldPosition() {
		RectTransform r = GetComponent<RectTransform>();
		return r.TransformPoint(r.rect.center);
	}

	public void SetBlocked(bool _blocked = true){
		blocked = _blocked;
	}

	/// <summary>
	/// Ignored when the cell has no bonus frame; positive values get a plus sign, so 2 shows "+2"
	/// and -1 shows "-1".
	/// </summary>
	public void SetBonus(int newBonus){
		if (this.marcoBonus == null) {
			return;
		}
		bonus = newBonus;
		txBonus.text = (bonus>0?"+":string.Empty)+bonus.ToString ();
	}

	public int GetBonus(){
		return bonus;
	}

	public bool GetBlocked(){
		return blocked;
	}

	/// <summary>
	/// Only switches frames on, so a frame already shown stays visible after the block or bonus is
	/// cleared.
	/// </summary>
	public void ShowMarcosEspeciales(){
		if (blocked) {
			marcoBlock.SetActive (true);
		}
		if (bonus != 0) {
			marcoBonus.SetActive (!(bonus==0));

		}
	}

}
