/*
 * Builds and maintains the friends list screen. Start subscribes MostrarAmigos to FacebookFacade's
 * LoadFriends event, requests the friends, preloads Home without activating it and adds the coins
 * bar. MostrarAmigos creates an Amigo row for each registered friend, sorts the rows and starts a
 * loop. Every five seconds the loop asks PhotonManager for friend data, and ActualizaState then
 * restyles and re-sorts the rows. DesactivarReto locks the other rows while a challenge is
 * pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;

public class FriendManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it points to the most recently awakened FriendManager.
	/// </summary>
	public static FriendManager instance;

	public Amigo prefabAmigos;
	public GameObject contentPanel;
	public Text numeroAmigos;
	public List<Amigo> objetosAmigos;
	public GameObject panelAmigos;
	public ScrollRect scrollView;
	public Image friendsImage;
	public GameObject padreBarra;
	public GameObject barraCoinsPrefab;

	private PhotonManager photonManager;
	private AsyncOperation async;
	/// <summary>
	/// Stops a second polling coroutine from starting. It is cleared when the loop ends on logout,
	/// so the loop can start again.
	/// </summary>
	private bool refreshFriendsStarted;

	private void Awake(){
		instance = this;
		this.objetosAmigos = new List<Amigo> ();
	}

	private void Start(){
		photonManager = PhotonManager.instance;
		FacebookFacade facebookFacade = FacebookFacade.instance;
		facebookFacade.AddObserver(FacebookFacade.Events.LoadFriends, MostrarAmigos);

		// The rows are built later, when LoadFriends fires MostrarAmigos.
		FacebookFacade.GetFriends ();

		StartCoroutine(CargaEscenas());
		GameObject go = Instantiate(barraCoinsPrefab);
		// Passing false keeps the prefab's local layout when it is parented under the canvas.
		go.transform.SetParent(padreBarra.GetComponentInParent<Canvas>().transform, false);
	}

	private void StartRefreshFriendStatus(){
		if (refreshFriendsStarted || !FacebookFacade.IsLoggedIn ()) {
			return;
		}
		refreshFriendsStarted = true;
		StartCoroutine (RefreshFriendStatus ());
	}

	private IEnumerator RefreshFriendStatus(){
		while (FacebookFacade.IsLoggedIn ()) {
			yield return new WaitForSeconds (5);
			photonManager.AddObserver (PhotonManager.Events.LoadFriends, ActualizaState);
			// When PhotonManager reports LoadFriends, ActualizaState reads the refreshed data
			// through FacebookFacade.
			photonManager.FindFriendsData (FacebookFacade.GetFriendsID ());
		}
		refreshFriendsStarted = false;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape rejects an open challenge overlay first. Only with no overlay does it leave
			// for Home.
			if (UIOverlayHasSidoRetado.instance != null)
				UIOverlayHasSidoRetado.instance.RechazarReto();
			else{
				PhotonNetwork.isMessageQueueRunning = false;
				SceneManager.LoadScene ("Home");
			}
		}
	}

	public void MostrarAmigos () {
		foreach ( FacebookFriendData friend in FacebookFacade.GetFriendsList() ){
			if (!friend.registered)
			{
				// Unregistered friends get no row.
				continue;
			}
			Amigo nuevoAmigo = Instantiate (prefabAmigos);
			nuevoAmigo.SetPosition (this.contentPanel.transform);
			nuevoAmigo.Setup (friend);
			// Each row is styled for its status before the list is sorted.
			ActualizaObjetosDelEstado (nuevoAmigo, friend.status);
			objetosAmigos.Add (nuevoAmigo);
		}
		OrdenPorConectadoYRango ();
		UpdateLabelCuentaAmigos();
		recolocarPanel ();
		StartRefreshFriendStatus ();
	}

	public void ActualizaState(){
		foreach (Amigo amigo in this.objetosAmigos) {
			// Reads the latest status and division for each row's ID from FacebookFacade.
			FacebookFriendData friend = FacebookFacade.GetFriendData (amigo.GetID ());
			this.ActualizaObjetosDelEstado (amigo, friend.status);
			amigo.SetupDivision (friend.division);
		}
		OrdenPorConectadoYRango ();
		UpdateLabelCuentaAmigos();
	}

	public void UpdateLabelCuentaAmigos(){
		int friendsOnline = 0;
		OrdenPorConectadoYRango ();
		foreach (Amigo amigo in this.objetosAmigos) {
			if (amigo.IsOnline()) {
				friendsOnline += 1;	
			}
		}
		numeroAmigos.text = friendsOnline.ToString();

		// Grey when nobody is online, amber otherwise.
		if (friendsOnline == 0)
			friendsImage.color = new Color(0.61f, 0.61f, 0.61f);
		else
			friendsImage.color = new Color(1f, 0.76f, 0.01f);
	}

	public void ActualizaObjetosDelEstado(Amigo amigo, int estado){
		// A challenged friend who goes offline has the challenge cancelled before the row switches
		// to the offline look.
		if (estado == 0 && amigo.retado)
			amigo.CancelarReto ();

		amigo.SetStatus (estado);
		// Codes 0 (offline), 1 (online) and 2 (in a match) set the row's look. Only code 1 shows
		// the challenge button. Any other value changes only the stored status.
		if (estado == 0) {//Offline
			amigo.Amigo_Offline.gameObject.SetActive (true);
			amigo.retar.gameObject.SetActive (false);
			amigo.Status.color = new Color(0.427f, 0.494f, 0.561f);
			amigo.Status.text = I18NDictionary.Get("friend_offline", false);
			amigo.nombre.color = new Color(0.427f, 0.494f, 0.561f);
		}else if(estado == 1){
			amigo.Amigo_Offline.gameObject.SetActive (false);
			amigo.retar.gameObject.SetActive (true);
			amigo.Status.color = new Color(0.922f, 0.922f, 0.922f);
			amigo.Status.text = I18NDictionary.Get("friend_online", false);
			amigo.nombre.color = new Color(0.365f, 0.788f, 1f);
		}else if (estado == 2) {
			amigo.Amigo_Offline.gameObject.SetActive (false);
			amigo.retar.gameObject.SetActive (false);
			amigo.Status.color = new Color(0.922f, 0.922f, 0.922f);
			amigo.Status.text = I18NDictionary.Get("en_partida", false);
			amigo.nombre.color = new Color(0.365f, 0.788f, 1f);
		}
	}

	public void VuelveAHome(){
		// async is set by CargaEscenas, which starts in Start. Allowing activation lets the
		// preloaded Home scene take over.
		async.allowSceneActivation = true;
	}

	private IEnumerator CargaEscenas(){
		async = SceneManager.LoadSceneAsync ("Home");
		async.allowSceneActivation = false;
		yield return async;
	}

	public void recolocarPanel(){
		int altura;
		if(objetosAmigos.Count <= 16)
			altura = 16;
		else
			altura = 16;
		// The panel moves down 16 units per row; for example, 10 friends move it 160 units.
		float tam = panelAmigos.transform.position.y - (this.objetosAmigos.Count * altura);
		panelAmigos.transform.position = new Vector3(panelAmigos.transform.position.x, tam, panelAmigos.transform.position.z);
	}

	public void InviteFriends(){
		FacebookFacade.InviteFriends ();
		if (objetosAmigos.Count == 0) {
			// Re-requesting the friends rebuilds the rows through MostrarAmigos.
			FacebookFacade.GetFriends ();
		}
	}

	/// <summary>
	/// When apagaEnciende is true, scrolling and the challenge buttons of every row except ID are
	/// switched off. When false they come back, and ActualizaState then hides the buttons again on
	/// rows that are not online.
	/// </summary>
	public void DesactivarReto(string ID, bool apagaEnciende){

		this.scrollView.vertical = !apagaEnciende;
		foreach (Amigo amigo in this.objetosAmigos) {
			if (amigo.GetID () == ID) {
				continue;
			}
			if(amigo.retar == null)
				Debug.Log("***************RETAR NULL*********************");
			else
				amigo.retar.gameObject.SetActive (!apagaEnciende);
		}
		if (!apagaEnciende)
			ActualizaState ();

	}
	/// <summary>
	/// Online rows come first, because true compares greater than false and the operands are
	/// swapped. Ties sort by ascending division: an online row with division 3, then an online row
	/// with 5, then an offline row with 1.
	/// </summary>
	private int AmigosCompare(Amigo x, Amigo y){
		if (x.IsOnline () != y.IsOnline ()) {
			return y.IsOnline().CompareTo (x.IsOnline ());
		}
		return x.GetDivision().CompareTo (y.GetDivision ());
	}

	private void OrdenPorConectadoYRango () {		
		objetosAmigos.Sort (delegate (Amigo x, Amigo y) {
			return AmigosCompare (x,y);
		});

		// Sibling indices are set to match the list order, so the layout shows the sorted order.
		for (int i = 0; i < this.objetosAmigos.Count; i++) {
			this.objetosAmigos [i].transform.SetSiblingIndex (i);
		}
	}
}
