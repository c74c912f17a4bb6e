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
