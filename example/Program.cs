using System;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: starts the game server stand-in, builds the scenes, loads "Loading"
/// and runs frames until the Home screen is shown.
/// </summary>
public static class Program {
	public static int Main () {
		GameServerHost server = new GameServerHost (0);
		server.Start ();
		Facebook.Unity.FB.SetAccount (new Facebook.Unity.FBAccount { UserId = "10001", FirstName = "Ana", Email = "ana@example.com" });
		Scenes.Register ("http://127.0.0.1:" + server.Port + "/");
		SceneManager.LoadScene ("Loading");
		EngineHost.RunFor (1f);
		LegalYLogos.instance.OnLogosEnd ();
		bool home = EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Home", 20f);
		Debug.Log ("Active scene: " + SceneManager.GetActiveScene ().name + ", coins " + User.instance.coins + ", win pays " + Config.coinsWin);
		server.Stop ();
		return home ? 0 : 1;
	}
}
