using UnityEngine;
using UnityEngine.UI;

public class UserHeaderInfo : MonoBehaviour {
	public static UserHeaderInfo instance;

	public Text txCoins;
	public GameObject dailyRewardsAviso;

	void Awake () {
		instance = this;
	}

	void Start () {
		UpdateCoins ();
		SetupDailyRewards ();
	}

	public void UpdateCoins () {
		txCoins.text = User.instance.coins.ToString ();
	}

	/// <summary>
	/// The notice shows while every mission is done and the reward waits to be collected.
	/// </summary>
	public void SetupDailyRewards () {
		DailyRewardsManager data = User.instance.dailyRewardsData;
		dailyRewardsAviso.SetActive (data != null && !data.IsWaiting () && data.AreAllCompleted ());
	}
}
