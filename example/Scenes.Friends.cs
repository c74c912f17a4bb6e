/*
 * Builds the Friends scene. It creates a camera, a canvas, a friend-row template and a coin-bar
 * template. A FriendManager is then wired to both templates and to the panel, scroll view and
 * counters placed under the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Friends () {
		MainCamera ();
		Transform canvas = Add<Canvas> ("Canvas").transform;

		// The row template comes from Prefab rather than being placed under the canvas, so
		// FriendManager gets a loose template to copy.
		Amigo amigo = Prefab<Amigo> ("Amigo");
		Transform a = amigo.transform;
		amigo.gameObject.AddComponent<CanvasGroup> ();
		amigo.nombre = Txt ("Nombre", a);
		amigo.foto = Img ("Foto", a);
		amigo.Status = Txt ("Status", a);
		amigo.Amigo_Offline = Img ("Offline", a);
		amigo.topDivisionImage = Img ("TopDivision", a);
		amigo.normalDivisionImage = Img ("Division", a);
		amigo.divisionText = Txt ("DivisionText", a);
		amigo.objetosADesplazar = Obj ("Botones", a);
		amigo.retar = Add<Button> ("Retar", amigo.objetosADesplazar.transform);
		// The Cancelar object starts inactive, while Retar, its sibling under Botones, starts
		// active.
		amigo.cancelar = Obj ("Cancelar", amigo.objetosADesplazar.transform, false);
		amigo.referenciaPaTras = Obj ("ReferenciaPaTras", a);
		amigo.referencia = Obj ("Referencia", a);
		// Referencia sits 120 units left of the row's origin, while ReferenciaPaTras stays at the
		// origin.
		amigo.referencia.transform.localPosition = new Vector3 (-120f, 0f, 0f);

		UserHeaderInfo barra = Prefab<UserHeaderInfo> ("BarraCoins");
		barra.txCoins = Txt ("Coins", barra.transform);
		// In this coin bar the Aviso object starts hidden, whereas the Home header builds its own
		// notice object active.
		barra.dailyRewardsAviso = Obj ("Aviso", barra.transform, false);

		FriendManager friends = Add<FriendManager> ("FriendManager", canvas);
		friends.prefabAmigos = amigo;
		friends.barraCoinsPrefab = barra.gameObject;
		friends.padreBarra = Obj ("Barra", canvas);
		friends.panelAmigos = Obj ("PanelAmigos", canvas);
		friends.scrollView = Add<ScrollRect> ("ScrollView", friends.panelAmigos.transform);
		friends.contentPanel = Obj ("Content", friends.scrollView.transform);
		friends.friendsImage = Img ("Amigos", canvas);
		friends.numeroAmigos = Txt ("NumeroAmigos", friends.friendsImage.transform);
	}
}
