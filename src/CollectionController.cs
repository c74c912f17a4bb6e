/*
 * Lists the user's owned cards as text rows under container. It fills the list in Start, and
 * recarga can be called again to rebuild it from User.instance.collection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CollectionController : MonoBehaviour {
	public static CollectionController instance;

	public Transform container;
	public Text filaPrefab;

	List<Text> filas = new List<Text> ();

	void Awake () {
		instance = this;
	}

	void Start () {
		recarga ();
	}

	public void recarga () {
		// Rows from a previous call are destroyed first, so calling again does not duplicate the
		// list.
		foreach (Text fila in filas) {
			Destroy (fila.gameObject);
		}
		filas.Clear ();

		foreach (CardData card in User.instance.collection) {
			// Cards with zero or fewer copies are left out.
			if (card.copies <= 0) continue;
			Text fila = Instantiate (filaPrefab, container);
			// For example, a card with three copies shows as "Name x3".
			fila.text = card.Name + " x" + card.copies;
			filas.Add (fila);
		}
	}
}
