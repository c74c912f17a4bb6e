using System.Reflection;
using Facebook.Unity;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, stand-ins and game server for each test, with the example's scene builders.
/// </summary>
public static class TestGame {
	public static GameServerHost server;

	public static GameServerHost Reset () {
		EngineHost.Reset ();
		PhotonNetwork.ResetStandIn ();
		FB.SetAccount (null);
		// What a fresh start of the game would have: no friend list, no challenge, no match kind.
		BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
		typeof (FacebookFacade).GetField ("facebookFriendDataList", hidden).SetValue (null, null);
		typeof (FriendRequestManager).GetField ("instance", hidden).SetValue (null, null);
		PhotonManager.isPrivateMatch = PhotonManager.isTournamentMatch = PhotonManager.isFriendsLoaded = false;
		GoogleAnalyticsV3.Hits.Clear ();
		Fabric.Crashlytics.Crashlytics.Reports.Clear ();
		if (server != null) server.Stop ();
		server = new GameServerHost (0);
		server.Start ();
		Scenes.Register ("http://127.0.0.1:" + server.Port + "/");
		return server;
	}

	public static void Login () {
		SceneManager.LoadScene ("Loading");
		EngineHost.Frame ();
		LegalYLogos.instance.OnLogosEnd ();
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Home", 20f));
	}
}
