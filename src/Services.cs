/*
 * Sends server calls. GetService adds user_id when a User exists, then a coroutine POSTs the form
 * to serverUrl + family + "/" + command and passes the parsed JSON to the callback. A transport
 * error is logged and replaced by a reply with status 0, which callbacks then see as a failure
 * through IsCorrectStatus. The other methods build forms for specific commands and copy fields
 * from good replies into User or FacebookFacade.
 */
using System;
using System.Collections;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Sends the game's requests to the server at serverUrl as POST family/command.
/// </summary>
public class Services : MonoBehaviour {

	public static Services instance;

	public int gameVersion;
	[Tooltip("Base address of the game server, ending in /")]
	public string serverUrl;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static bool IsCorrectStatus (int status) {
		// Only 1 is success; 0, as built for transport errors, and every other value fail.
		return status == 1;
	}

	public void GetService (string family, string command, WWWForm form, Action<JSONNode> callback) {
		if (User.instance != null) {
			// Added at send time: once the User object exists its id is sent, even before Fill has
			// set it.
			form.AddField("user_id", User.instance.id);
		}
		StartCoroutine(Request(serverUrl + family + "/" + command, form, callback));
	}

	IEnumerator Request (string url, WWWForm form, Action<JSONNode> callback) {
		WWW www = new WWW(url, form);
		yield return www;

		JSONNode response;
		if (string.IsNullOrEmpty(www.error)) {
			response = JSON.Parse(www.text);
		} else {
			Debug.LogError("Service " + url + " failed: " + www.error);
			response = JSON.Parse("{\"status\":0}");
		}

		// A null callback, as SendMatchRequest passes, sends the request and discards the reply.
		if (callback != null)
			callback(response);
	}

	public void SendMatchRequest (string fbId) {
		WWWForm form = new WWWForm();
		form.AddField("idFB", fbId);
		GetService("Friends", "sendMatchRequest", form, null);
	}

	public void vincularFB (string id, string name, string email) {
		WWWForm form = new WWWForm();
		form.AddField("idFB", id);
		form.AddField("name", name);
		form.AddField("email", email);
		GetService("User", "vincularFB", form, FacebookCB);
	}

	public void CompleteRegisterFB () {
		WWWForm form = new WWWForm();
		form.AddField("idFB", FacebookFacade.userFBId);
		form.AddField("name", FacebookFacade.userFBName);
		form.AddField("email", FacebookFacade.userEmail);
		GetService("User", "completeRegisterFB", form, FacebookCB);
	}

	void FacebookCB (JSONNode response) {
		if (!IsCorrectStatus(response["status"].AsInt)) {
			FacebookFacade.instance.EventFinished(FacebookFacade.Events.ErrorLogin, false);
			return;
		}
		User.instance.idFB = response["User"]["idFB"].Value;
		User.instance.name = response["User"]["name"].Value;
		FacebookFacade.instance.EventFinished(FacebookFacade.Events.DoServerLogin, true);
		FacebookFacade.GetFriends();
	}

	public void StoreDeviceToken (string token) {
		WWWForm form = new WWWForm();
		form.AddField("token", token);
		GetService("User", "storeDeviceToken", form, StoreDeviceTokenCB);
	}

	void StoreDeviceTokenCB (JSONNode response) {
		if (IsCorrectStatus(response["status"].AsInt))
			User.instance.deviceToken = response["User"]["device_token"].Value;
	}

	public void SendVideoSeen (int coins) {
		WWWForm form = new WWWForm();
		form.AddField("coins", coins);
		GetService("User", "videoSeen", form, VideoSeenCB);
	}

	void VideoSeenCB (JSONNode response) {
		if (!IsCorrectStatus(response["status"].AsInt))
			return;
		User.instance.coins = response["coins"].AsInt;
		if (UserHeaderInfo.instance != null)
			UserHeaderInfo.instance.UpdateCoins();
	}
}
