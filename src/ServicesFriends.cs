using UnityEngine;
using SimpleJSON;

public class ServicesFriends {

	static ServicesFriends instance;
	public static ServicesFriends GetInstance () {
		if (instance == null) {
			instance = new ServicesFriends();
		}
		return instance;
	}

	/// <summary>
	/// The server answers only for the ids that have an account; the others keep their default
	/// division.
	/// </summary>
	public void GetFriendsDivision (string[] ids) {
		if (ids.Length == 0)
			return;

		WWWForm form = new WWWForm();
		form.AddField("ids", string.Join(",", ids));
		Services.instance.GetService("Friends", "getDivision", form, GetFriendsDivisionCB);
	}

	void GetFriendsDivisionCB (JSONNode response) {
		if (!Services.IsCorrectStatus(response["status"].AsInt))
			return;

		foreach (JSONNode friend in response["friends"].Childs) {
			FacebookFacade.SetFriendDivision(friend["idFB"].Value, friend["division"].AsInt);
		}
	}
}
