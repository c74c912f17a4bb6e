/*
 * Posts a login request carrying the game version when the scene starts. A good status fills User,
 * daily rewards and Config from the reply, then schedules local pushes, starts Photon and, when
 * logged in to Facebook, fetches friends. A failed status shows an error overlay and returns, so
 * Home is never loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;

/// <summary>
/// The Loading scene's start: logs in, sets up the game from the login reply and opens Home once
/// the logos are done.
/// </summary>
public class LoadingScene : MonoBehaviour {

	void Start () {
		WWWForm form = new WWWForm();
		form.AddField("version", Services.instance.gameVersion);
		Services.instance.GetService("User", "login", form, LoginCB);
	}

	void LoginCB (JSONNode response) {
		if (!Services.IsCorrectStatus(response["status"].AsInt)) {
			UIOverlayManager.CreateErrorOverlay("Could not log in to the server");
			return;
		}

		User.instance.Fill(response["User"]);
		Debug.Log("Logged in: user " + User.instance.id + ", " + User.instance.coins + " coins, league " + User.instance.league);
		User.instance.dailyRewardsData = new DailyRewardsManager(response["DailyRewards"]);
		Config.Init(response["Config"]);
		PushServiceManager.instance.LocalPushesSchedeule();
		Debug.Log("Configuration applied: win " + Config.coinsWin + " coins, draw " + Config.coinsDraw + ", flip " + Config.coinsFlip);
		AnalyticsPRINOTRA.userID();
		PhotonManager.instance.Init();
		if (FacebookFacade.IsLoggedIn())
			FacebookFacade.GetFriends();

		StartCoroutine(LoadHome());
	}

	IEnumerator LoadHome () {
		// Polls once per frame; LegalYLogos may not exist yet when the login reply arrives, hence
		// the null check before reading done.
		while (LegalYLogos.instance == null || !LegalYLogos.instance.done)
			yield return null;
		Debug.Log("Loading Home");
		SceneManager.LoadScene("Home");
	}
}
