/*
 * Loading the Loading scene logs in and fills the user, the config and three missions, but stays
 * there until the logos end; then Home opens with the server's user id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests {
	[Fact]
	public void LoginFillsUserAndConfigThenShowsHome () {
		var server = TestGame.Reset ();
		server.user.coins = 740;
		server.config["config_coins_win"] = 44;
		SceneManager.LoadScene ("Loading");
		EngineHost.RunFor (1f);
		Assert.Equal ("Loading", SceneManager.GetActiveScene ().name);
		Assert.Equal (740, User.instance.coins);
		Assert.Equal (44, Config.coinsWin);
		Assert.Equal (3, User.instance.dailyRewardsData.missions.Count);

		LegalYLogos.instance.OnLogosEnd ();
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Home", 5f));
		Assert.Equal (server.user.id, User.instance.id);
	}
}
