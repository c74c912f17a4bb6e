/*
 * Covers the Facebook, friends, challenge, Photon and push notice flows against fakes. `Start`
 * seeds the server with a linked Facebook id and friend divisions, installs a fake Facebook
 * account with four friends, marks friend "7" online in Photon and logs in. Friend rows are looked
 * up by Facebook id. On-screen messages are found by scanning every `Text` in the scene. Remote
 * notices are delivered through the native notification fake with a type and a sender id.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

public class SocialTests {
	/// <summary>
	/// linkedFB is the Facebook id the server has on file, session says whether the fake keeps a
	/// saved Facebook session, and more adds that many extra friends, each in division 4.
	/// </summary>
	static GameServerHost Start (string linkedFB = "10001", bool session = true, int more = 0) {
		GameServerHost server = TestGame.Reset ();
		server.user.idFB = linkedFB;
		// Only friends 7, 8 and 9 get a division. Friend 6 gets none, and the friends screen shows
		// three rows for the four friends, so 6 is left out.
		server.friendDivisions["7"] = 12;
		server.friendDivisions["8"] = 5;
		server.friendDivisions["9"] = 3;
		// The app link is what the rival picture test reads back as the deep link "tournament".
		FBAccount account = new FBAccount { UserId = "10001", FirstName = "Ana", Email = "ana@example.com", SessionSaved = session, AppLink = "flip://tournament/3" };
		account.Friends.Add (("7", "Luis"));
		account.Friends.Add (("8", "Marta"));
		account.Friends.Add (("9", "Pablo"));
		account.Friends.Add (("6", "Nadie"));
		for (int i = 0; i < more; i++) {
			account.Friends.Add (((100 + i).ToString (), "Amiga"));
			server.friendDivisions[(100 + i).ToString ()] = 4;
		}
		FB.SetAccount (account);
		PhotonNetwork.SetUserOnline ("7");
		TestGame.Login ();
		return server;
	}

	static FriendManager OpenFriends () {
		UnityEngine.Object.FindObjectOfType<AnimationEvent> ().GoFriends ();
		// Waits for the friends screen to build its rows, then runs 5.5 more seconds. The status
		// test shows an online change reaching the rows within 5 seconds, so the rows are settled
		// when returned.
		Assert.True (EngineHost.RunUntil (() => FriendManager.instance != null && FriendManager.instance.objetosAmigos.Count > 0, 5f));
		EngineHost.RunFor (5.5f);
		return FriendManager.instance;
	}

	static Amigo Row (string id) {
		return FriendManager.instance.objetosAmigos.Find (a => a.GetID () == id);
	}

	static bool Shown (string text) {
		return UnityEngine.Object.FindObjectsOfType<Text> ().Any (t => t.text == text);
	}

	static void Notice (string type, string idFB = "7") {
		// Type "1" delivers a challenge from idFB and type "2" cancels it, as the challenge tests
		// use them.
		NPBinding.NotificationService.DeliverRemoteNotification (new CrossPlatformNotification { UserInfo = new System.Collections.Generic.Dictionary<string, string> { { "type", type }, { "idFB", idFB } } });
	}

	[Theory]
	[InlineData (false, "vincularFB")]
	[InlineData (true, "completeRegisterFB")]
	public void FacebookLoginLinksTheAccountAndLoadsThePicture (bool register, string command) {
		// No linked id and no saved session, so DoLogin has to log in; the flag picks whether the
		// link is sent as vincularFB or completeRegisterFB.
		GameServerHost server = Start ("", false);
		int listened = 0;
		FacebookFacade.instance.AddObserver (FacebookFacade.Events.DoLogin, () => listened++);
		FacebookFacade.instance.DoLogin (register);
		// Login counts as complete once the user carries the Facebook id and the profile picture
		// has loaded; the DoLogin observer must fire exactly once.
		Assert.True (EngineHost.RunUntil (() => User.instance.idFB == "10001" && FacebookFacade.instance.GetImage ("10001") != null, 2f));
		Assert.Equal (1, listened);
		Assert.Equal ("Ana", FacebookFacade.userFBName);
		Assert.Equal ("ana@example.com", server.user.email);
		Assert.Contains (server.requests, r => r.command == command);
		// After login the friends screen shows the three friends that have divisions.
		EngineHost.RunFor (1f);
		Assert.Equal (3, OpenFriends ().objetosAmigos.Count);
	}

	[Fact]
	public void FacebookSessionOfAnotherAccountIsRefused () {
		// The server links "555" while the saved session is "10001", so login is refused with a
		// message, Facebook is logged out and the stored id is kept.
		Start ("555");
		FacebookFacade.instance.DoLogin ();
		EngineHost.Frame ();
		Assert.True (Shown ("Facebook session does not match the facebook account linked to your game"));
		Assert.False (FB.IsLoggedIn);
		Assert.Equal ("555", User.instance.idFB);
	}

	[Fact]
	public void FacebookRivalPictureLogOutDeepLinkAndInvite () {
		Start ();
		FacebookFacade facade = FacebookFacade.instance;
		facade.LoadRivalImage ("7");
		Assert.True (EngineHost.RunUntil (() => facade.GetImage ("7") != null, 2f));
		facade.ProcessDeepLinks ();
		Assert.Equal ("tournament", facade.deepLink);
		FacebookFacade.InviteFriends ();
		Assert.Contains (GoogleAnalyticsV3.Hits, h => h.Parameters.ContainsValue ("Invite_Friends"));
		// Logging out drops cached pictures as well as the session.
		FacebookFacade.LogOut ();
		Assert.Null (facade.GetImage ("7"));
		Assert.False (FacebookFacade.IsLoggedIn ());
	}

	[Fact]
	public void FriendsScreenListsRegisteredFriendsOnlineFirst () {
		Start ();
		FriendManager fm = OpenFriends ();
		Transform content = fm.contentPanel.transform;
		// Online friend 7 comes first, then offline friends 9 and 8. numeroAmigos counts only
		// online friends.
		Assert.Equal (new[] { "Amigo7", "Amigo9", "Amigo8" }, Enumerable.Range (0, content.childCount).Select (i => content.GetChild (i).name));
		Assert.Equal ("LUIS", Row ("7").nombre.text);
		Assert.Equal ("Online", Row ("7").Status.text);
		Assert.Equal ("12", Row ("7").divisionText.text);
		Assert.Equal ("Offline", Row ("9").Status.text);
		Assert.Equal ("1", fm.numeroAmigos.text);
		// The friends icon takes this yellow while one friend is online.
		Assert.Equal (new Color (1f, 0.76f, 0.01f), fm.friendsImage.color);

		// Taking 7 offline must reach its row and the online count within 5 seconds.
		PhotonNetwork.SetUserOnline ("7", false);
		EngineHost.RunFor (5f);
		Assert.Equal ("Offline", Row ("7").Status.text);
		Assert.Equal ("0", fm.numeroAmigos.text);

		// Escape leaves the friends screen for Home.
		EngineHost.PressKey (KeyCode.Escape);
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Home", 1f));
	}

	[Fact]
	public void FriendsPanelMoves16UnitsDownPerFriend () {
		Start (more: 14);
		FriendManager fm = OpenFriends ();
		Assert.Equal (17, fm.objetosAmigos.Count);
		// 3 friends from Start plus 14 extra give 17 rows, so the panel sits at y = -17 * 16 =
		// -272.
		Assert.Equal (-17 * 16f, fm.panelAmigos.transform.position.y);
	}

	[Fact]
	public void ChallengeCancelledAtOnceSlidesBackAndLetsTheRowScroll () {
		Start ();
		FriendManager fm = OpenFriends ();
		Amigo row = Row ("7");
		// Cancels in the same frame as the challenge and then scrolls by 100 units. The slid
		// buttons must follow the row's y and be back at the row's reference x within 0.25, with
		// cancel hidden.
		row.RetarAmigo ();
		row.CancelarReto ();
		EngineHost.RunFor (1f);
		fm.contentPanel.transform.position += new Vector3 (0f, 100f, 0f);
		EngineHost.RunFor (0.5f);
		Transform botones = row.objetosADesplazar.transform;
		Assert.Equal (row.transform.position.y, botones.position.y, 3);
		Assert.Equal (row.referenciaPaTras.transform.position.x, botones.position.x, 0.25);
		Assert.False (row.cancelar.activeSelf);
	}

	[Fact]
	public void ChallengeAFriendLoadsGameWhenTheFriendJoins () {
		GameServerHost server = Start ();
		// Friend 9 is online too, so the test can check that challenging 7 disables 9's button and
		// locks vertical scrolling.
		PhotonNetwork.SetUserOnline ("9");
		FriendManager fm = OpenFriends ();
		Row ("7").RetarAmigo ();
		Assert.False (Row ("9").retar.gameObject.activeSelf);
		Assert.False (fm.scrollView.vertical);
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.inRoom && server.matchRequests.Contains ("7"), 2f));
		// The private room is named with the challenger's Facebook id first, then the friend's.
		// The received challenge test uses "7-10001" in the same pattern.
		Assert.Equal ("10001-7", PhotonNetwork.room.name);
		PhotonNetwork.OtherPlayerJoins ("7");
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Game", 1f));
	}

	[Fact]
	public void ChallengeTimesOutAfter30SecondsAndRestoresTheRows () {
		Start ();
		PhotonNetwork.SetUserOnline ("9");
		FriendManager fm = OpenFriends ();
		Row ("7").RetarAmigo ();
		// At 29 seconds the challenge is still waiting in the room; by 30.5 it has timed out.
		// Online friends 7 and 9 can be challenged again, offline 8 cannot, and the cancel button
		// is hidden.
		EngineHost.RunFor (29f);
		Assert.True (PhotonNetwork.inRoom);
		EngineHost.RunFor (1.5f);
		Assert.False (PhotonNetwork.inRoom);
		Assert.True (fm.scrollView.vertical);
		Assert.True (Row ("7").retar.gameObject.activeSelf);
		Assert.True (Row ("9").retar.gameObject.activeSelf);
		Assert.False (Row ("8").retar.gameObject.activeSelf);
		Assert.False (Row ("7").cancelar.activeSelf);
	}

	[Fact]
	public void ReceivedChallengeAcceptedJoinsTheFriendsRoom () {
		Start ();
		// The friend's room has to exist for acceptance to join it.
		PhotonNetwork.AddRoom ("7-10001", "7");
		Notice ("1");
		UIOverlayHasSidoRetado reto = UIOverlayHasSidoRetado.instance;
		Assert.NotNull (reto);
		// The overlay shows the sender's name from the friends list and the division seeded for 7.
		Assert.Equal ("Luis", reto.nombreUsuario.text);
		Assert.Equal ("12", reto.divisionText.text);
		reto.AceptarReto ();
		Assert.True (PhotonManager.isPrivateMatch);
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Game", 1f));
	}

	[Fact]
	public void ReceivedChallengeWhoseRoomIsGoneSaysSo () {
		Start ();
		// No room "7-10001" exists, so accepting reports that the match is gone, destroys the
		// overlay and clears the accepting state.
		Notice ("1");
		UIOverlayHasSidoRetado.instance.AceptarReto ();
		EngineHost.RunFor (0.5f);
		Assert.True (Shown ("Match is no longer available"));
		Assert.Null (UIOverlayHasSidoRetado.instance);
		Assert.False (FriendRequestManager.GetInstance ().IsAcceptingARequest ());
	}

	[Fact]
	public void ChallengeIsRejectedWithBackOrCancelledByNotice () {
		Start ();
		OpenFriends ();
		Notice ("1");
		// Escape rejects the challenge and stays on the friends screen.
		EngineHost.PressKey (KeyCode.Escape);
		EngineHost.Frame ();
		Assert.Null (UIOverlayHasSidoRetado.instance);
		Assert.Equal ("Friends", SceneManager.GetActiveScene ().name);

		Notice ("1");
		Assert.True (FriendRequestManager.GetInstance ().IsAcceptingARequest ());
		// A type "2" notice from the same sender hides the overlay and ends the pending request.
		Notice ("2");
		Assert.False (UIOverlayHasSidoRetado.instance.gameObject.activeSelf);
		Assert.False (FriendRequestManager.GetInstance ().IsAcceptingARequest ());
	}

	[Theory]
	[InlineData ("Friends", true)]
	[InlineData ("Tutorial", false)]
	[InlineData ("TeamSelector", false)]
	[InlineData ("Loading", false)]
	public void ChallengeIsShownOnlyOutsideMatchAndSetUpScenes (string scene, bool shown) {
		Start ();
		// An empty scene is registered so LoadScene can switch to the named scene. Of these
		// scenes, only Friends shows a received challenge.
		EngineHost.RegisterScene (scene, () => { });
		SceneManager.LoadScene (scene);
		EngineHost.Frame ();
		Notice ("1");
		Assert.Equal (shown, UIOverlayHasSidoRetado.instance != null);
	}

	[Theory]
	[InlineData ("10001", "10001")]
	[InlineData ("", "1001")]
	public void PhotonConnectsAsThePlayer (string idFB, string photonUserId) {
		// Without a linked Facebook id the Photon user id falls back to the game user id "1001".
		// That id is sent as the userId property in both cases.
		Start (idFB, false);
		EngineHost.RunUntil (() => PhotonNetwork.connectedAndReady, 1f);
		Assert.True (PhotonNetwork.connectedAndReady);
		Assert.Equal (photonUserId, PhotonNetwork.player.userId);
		Assert.Equal ("1001", PhotonNetwork.player.customProperties["userId"]);
		Assert.Equal (18, PhotonNetwork.player.customProperties["league"]);
		Assert.Equal ("1-1.04", PhotonNetwork.gameVersion);
	}

	[Theory]
	[InlineData ("Home", true)]
	[InlineData ("Game", false)]
	public void ResumeReconnectsOutsideGame (string scene, bool reconnects) {
		Start ();
		EngineHost.RegisterScene ("Game", () => { });
		SceneManager.LoadScene (scene);
		EngineHost.RunFor (0.5f);
		// Pause(false) resumes the app. From Home the connection is down right after and must come
		// back within a second; inside Game it stays connected.
		EngineHost.Pause (false);
		Assert.Equal (!reconnects, PhotonNetwork.connected);
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.connected, 1f));
	}

	[Fact]
	public void TournamentMatchLoadsGameAndCancelLeavesTheRoom () {
		Start ();
		// Room "torneo" is seeded with friend 7 so the join succeeds.
		PhotonNetwork.AddRoom ("torneo", "7");
		PhotonNetwork.JoinRoom ("torneo");
		Assert.True (EngineHost.RunUntil (() => PhotonNetwork.inRoom, 1f));
		// Cancelling leaves the room at once, without running any frames.
		PhotonManager.instance.CancelTournamentMatch ();
		Assert.False (PhotonNetwork.inRoom);

		// Starting sets the tournament flag, then the Game scene loads.
		PhotonManager.instance.StartTournamentMatch ();
		Assert.True (PhotonManager.IsTournamentMatch ());
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Game", 1f));
	}

	[Fact]
	public void NoticesStoreTheDeviceTokenAndScheduleLocalPushes () {
		GameServerHost server = Start ();
		// The token is on the user right after login and reaches the server within a second.
		string token = NPBinding.NotificationService.DeviceToken;
		Assert.Equal (token, User.instance.deviceToken);
		Assert.True (EngineHost.RunUntil (() => server.user.deviceToken == token, 1f));

		var texts = NPBinding.NotificationService.ScheduledNotifications.Select (n => n.AlertBody).ToList ();
		// Login schedules 14 local notices, and each has body text.
		Assert.Equal (14, texts.Count);
		Assert.Contains ("Your rivals are playing. Don't fall behind!", texts);
		Assert.DoesNotContain (null, texts);
	}

	[Theory]
	[InlineData (true, "Your free tournament is waiting for you. Play it now!")]
	[InlineData (false, "Your team is waiting for you. Come back and play!")]
	public void FirstDayPushFiresOneDayAfterRegistering (bool freeTournament, string text) {
		GameServerHost server = TestGame.Reset ();
		// Registered 6 hours ago, so the first-day push is due 24 - 6 = 18 hours from now; the
		// window allows 0.1 hours either side. The free tournament flag picks the text.
		server.user.registerDate = ServerClock.Now - 6 * 3600;
		server.user.freeTournament = freeTournament;
		TestGame.Login ();
		CrossPlatformNotification first = NPBinding.NotificationService.ScheduledNotifications.Single (n => n.AlertBody == text);
		Assert.InRange ((first.FireDate - DateTime.Now).TotalHours, 17.9, 18.1);
	}

	[Fact]
	public void NoLocalPushesWhenTheGeneralSwitchIsOff () {
		GameServerHost server = TestGame.Reset ();
		// With the general switch at 0, nothing is scheduled and the device token is never sent.
		server.config["config_localPushes_general"] = 0;
		TestGame.Login ();
		Assert.Empty (NPBinding.NotificationService.ScheduledNotifications);
		Assert.DoesNotContain (server.requests, r => r.command == "storeDeviceToken");
	}
}
