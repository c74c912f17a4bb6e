/*
 * Hands itself to each team element at Start; a selection shows the confirmation panel and sets it
 * up with the chosen team id.
 */
using UnityEngine;

public class TeamSelectorAdapter : MonoBehaviour {
	public TeamSelectorElement[] elementos;
	public TeamSelectorConfirmacion confirmacion;

	void Start () {
		foreach (TeamSelectorElement elemento in elementos) {
			elemento.InitElement (this);
		}
	}

	public void OnSelectElemento (int teamID) {
		confirmacion.gameObject.SetActive (true);
		confirmacion.Setup (teamID);
	}
}
