/*
 * A plain lazy singleton that tracks one challenge. friendRequesting marks a challenge sent from
 * the friends list, and retado marks a challenge received. To send, it creates a private Photon
 * match and waits for PlayerConnected. To accept, it joins the match and waits for JoinedRoom or
 * FailedJoinRoom. Both success paths pause Photon message dispatch and load the Game scene.
 * CancelRequest and FinishRequest clear the state.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class FriendRequestManager{
	private bool retado;
	private Amigo friendRequesting;
	private static FriendRequestManager instance;
	/// <summary>
	/// The friend ID of the current challenge, whether sent or received.
	/// </summary>
	private string friendRequestIdFB; 

	public static FriendRequestManager GetInstance(){
		if (instance == null) {
			instance = new FriendRequestManager ();
		}
		return instance;
	}

	private void ShowReceivedRequest(){
		// In the Game, Tutorial, Loading and TeamSelector scenes an incoming request is dropped,
		// and retado stays false.
		if (!IsReadyDisplayMessage ())
			return;
		
		FacebookFriendData friendData = FacebookFacade.GetFriendData (friendRequestIdFB);
		if (friendData == null) {
			UIOverlayManager.CreateErrorOverlay ("Friend not found; ID =#" + friendRequestIdFB + "#");
			return;
		}

		retado = true;
		// An overlay that is already open is pointed at the new sender instead of a second one
		// being created.
		if (UIOverlayHasSidoRetado.instance == null) {
			UIOverlayManager.CrearOverlayReto (friendData, friendRequestIdFB);
		} else {
			UIOverlayHasSidoRetado.instance.SetFBID (friendRequestIdFB);
		}
			
	}

	private bool IsReadyDisplayMessage(){
		string sceneName = SceneManager.GetActiveScene ().name;
		if (sceneName.Equals("Game") || sceneName.Equals("Tutorial") || sceneName.Equals("Loading") || sceneName.Equals("TeamSelector")) {
			return false;
		}
		return true;
	}

	public void ReceiveMatchRequest (string fbID){
		// Requests are ignored while one is already being handled or a payment is in progress.
		if (retado || Payments.instance.IsPaying()) {
			return;
		}

		friendRequestIdFB = fbID;
		ShowReceivedRequest ();
	}

	public bool SendMatchRequest(string ID, Amigo friendRequesting){
		
		friendRequestIdFB = ID;
		this.friendRequesting = friendRequesting;
		PhotonManager photon = PhotonManager.instance;
		// The observer and the server notice are set up only when the match is created. Returning
		// false makes Amigo.RetarAmigo undo the challenge.
		if (photon.CreatePrivateMatch (ID)) {
			photon.AddObserver (PhotonManager.Events.PlayerConnected, OnFrientAcceptedRequest);
			Services.instance.SendMatchRequest (ID);
			return true;
		}
		return false;
	}

	private void OnFrientAcceptedRequest () {

		// This handler serves both sending and accepting. If the match can't start, the request is
		// cancelled.
		if (!NetworkManager.instance.IsReadyToStartMatch()) {
			CancelRequest();
			UIOverlayManager.CreateErrorOverlay ("Match is no longer available");
			return;
		}

		PhotonNetwork.isMessageQueueRunning = false;
		SceneManager.LoadScene ("Game");
	}

	private void OnFailedFrientAcceptedRequest () {

		if (UIOverlayHasSidoRetado.instance != null) {
			UIOverlayHasSidoRetado.instance.RechazarReto ();
			UIOverlayManager.CreateErrorOverlay ("Match is no longer available");
		}
		UIOverlayManager.DestroySpinner ();
	}

	public void AcceptMatchRequest (string ID) {
		UIOverlayManager.CreateTimedSpinner ();
		PhotonManager photon = PhotonManager.instance;
		photon.AddObserver (PhotonManager.Events.JoinedRoom, OnFrientAcceptedRequest);
		photon.AddObserver (PhotonManager.Events.FailedJoinRoom, OnFailedFrientAcceptedRequest);

		// On immediate failure the state is cleared, and the failure handler removes the spinner.
		if (!photon.JoinPrivateMatch (ID)) {
			friendRequesting = null;
			retado = false;
			OnFailedFrientAcceptedRequest ();
		}
	}

	public void CancelRequest(){
		friendRequesting = null;
		retado = false;
		// The overlay is hidden only when no private match is active.
		if (!PhotonManager.isPrivateMatch && UIOverlayHasSidoRetado.instance != null) {
			UIOverlayHasSidoRetado.instance.gameObject.SetActive (false);
		}
		PhotonManager photon = PhotonManager.instance;
		photon.CancelPrivateMatch ();
	}

	public void CancelRequestingMatch () {
		// Only valid while IsSendingARequest is true; otherwise friendRequesting is null.
		friendRequesting.CancelarReto ();
	}

	public void FinishRequest(){
		retado = false;
		friendRequesting = null;
	}

	public bool IsSendingARequest(){
		return friendRequesting != null;
	}

	public bool IsAcceptingARequest(){
		return retado;
	}

}
