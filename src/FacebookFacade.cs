/*
 * Wraps the Facebook Unity SDK in one persistent object that handles login, the profile request,
 * cached profile pictures, the friend list, deep links and app invites. Callers register callbacks
 * per Events value with AddObserver, and ProcessEvent runs them when an SDK reply arrives.
 * eventsDone remembers fired events, so an unconditional observer that registers later runs at
 * once. Login goes DoLogin, then AuthCallback when the SDK must log in, then RequestUserData, then
 * LoginCallbackName, which fires DoLogin. Static fields hold the session user and the friend map,
 * and Awake must run first because it creates the dictionaries and sets instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using SimpleJSON;

public class FacebookFacade : MonoBehaviour
{
	public static FacebookFacade instance;

	public static string userFBId;
	public static string userFBName;
	public static string userEmail;

	private static Dictionary<string, FacebookFriendData> facebookFriendDataList;

	private static bool newAcc;

	static public string mockUserID = "100000000000000";

	private delegate void LoadPictureCallback(Texture2D texture);

	/// <summary>
	/// Observer entry: a non-null condition makes the callback wait for a ProcessEvent call whose
	/// identifier equals it, such as a user id for LoadImage.
	/// </summary>
	private class ActionConditional
	{
		public Action callback;
		public string condition;
	}
	public enum Events
	{
		DoLogin,
		DoServerLogin,
		ErrorLogin,
		LoadImage,
		LoadFriends
	}

	Dictionary<Events, List<ActionConditional>> observer;
	/// <summary>
	/// Marks events that have fired; EventFinished with isPermanent false and the failed-login path
	/// remove the mark again.
	/// </summary>
	Dictionary<Events, bool> eventsDone;

	private Dictionary<string, Sprite> pictures;

	private void Awake()
	{
		// Static members such as GetFriendsCallback and LogOut dereference instance, so they need
		// this component to have awakened.
		instance = this;

		DontDestroyOnLoad(gameObject);

		pictures = new Dictionary<string, Sprite>();

		observer = new Dictionary<Events, List<ActionConditional>>();
		eventsDone = new Dictionary<Events, bool>();
	}

	/// <summary>
	/// Conditional observers are always queued, even for an event already done, so they wait for a
	/// later ProcessEvent with their identifier.
	/// </summary>
	public void AddObserver(Events action, Action callback, string condition = null)
	{
		if (eventsDone.ContainsKey(action) && condition == null)
		{
			callback();
		}
		else
		{
			if (!observer.ContainsKey(action))
			{
				observer[action] = new List<ActionConditional>();
			}
			ActionConditional obs = new ActionConditional();
			obs.callback = callback;
			obs.condition = condition;

			observer[action].Add(obs);
		}
	}

	private void ProcessEvent(Events eventFired, string identifier = null)
	{
		// The event is marked before observers are checked, so even an event with no listeners
		// makes later unconditional AddObserver calls fire immediately.
		eventsDone[eventFired] = true;

		if (!observer.ContainsKey(eventFired))
		{
			return;
		}
		List<ActionConditional> toDestroy = new List<ActionConditional>();
		bool allCallbacksAreCalled = true;
		foreach (ActionConditional action in observer[eventFired])
		{
			// Entries with a null callback or a target that compares equal to null are dropped
			// rather than called.
			if (action.callback == null || action.callback.Target.Equals(null))
			{
				toDestroy.Add(action);
			}
			else if (action.condition != null && action.condition != identifier)
			{
				allCallbacksAreCalled = false;
			}
			else
			{
				action.callback();
			}
		}

		foreach (ActionConditional action in toDestroy)
		{
			observer[eventFired].Remove(action);
		}

		// If any condition failed to match, the whole list is kept, so unconditional callbacks run
		// again next time. Example: A (no condition) and B ("42"); firing with "7" calls A only;
		// firing with "42" calls A and B, then clears.
		if (allCallbacksAreCalled)
		{
			observer[eventFired].Clear();
		}
	}

	public void DoLogin(bool register = false)
	{
		var perms = new List<string>() { "public_profile", "email", "user_friends" };

		// Read later by LoginCallbackName to choose registering a new account or linking an
		// existing one.
		newAcc = register;

		bool needLogin = true;

		if (FB.IsLoggedIn)
		{
			var aToken = AccessToken.CurrentAccessToken;

			// An active token that already grants "email" skips the SDK login dialog and reuses
			// the token's user id.
			foreach (string p in aToken.Permissions)
			{
				if (p == "email") needLogin = false;
			}
		}

		if (needLogin)
			FB.LogInWithReadPermissions(perms, AuthCallback);
		else
		{
			userFBId = AccessToken.CurrentAccessToken.UserId;
			if (IsCorrectFacebookUser()) RequestUserData();
			else
			{
				UIOverlayManager.CreateErrorOverlay("Facebook session does not match the facebook account linked to your game");
				LogOut();
			}
		}
	}

	// Friends

	public static ICollection<FacebookFriendData> GetFriendsList()
	{
		// Before friends load, an empty list is returned; afterwards, the dictionary's live Values
		// collection.
		if (facebookFriendDataList == null) return new List<FacebookFriendData>();
		return facebookFriendDataList.Values;
	}

	private void RequestUserData()
	{
		// Two independent requests: profile fields go to LoginCallbackName, the user's own picture
		// to LoadImage.
		FB.API("/me?fields=first_name,email", HttpMethod.GET, LoginCallbackName);
		StartCoroutine(LoadImage(userFBId));
	}

	// Auth
	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			var aToken = AccessToken.CurrentAccessToken;
			userFBId = aToken.UserId;

			if (IsCorrectFacebookUser())
			{
				RequestUserData();
			}
			else
			{
				UIOverlayManager.CreateErrorOverlay("Facebook session does not match the facebook account linked to your game");
				LogOut();
			}
		}
		else
		{
			// The failure is broadcast, then unmarked so observers added later are not called at
			// once for this old failure.
			ProcessEvent(Events.ErrorLogin);
            eventsDone.Remove(Events.ErrorLogin);
        }
	}

	/*************************************************************************
	 * Utils
	 *************************************************************************/
	public void EventFinished(Events eventFired, bool isPermanent)
	{
		ProcessEvent(eventFired);
		if (!isPermanent)
		{
			eventsDone.Remove(eventFired);
		}
	}

    public static bool IsCorrectFacebookUser()
	{
		// True only for a non-empty session id that matches the stored idFB or when no Facebook
		// account is linked. Example: stored "A", session "B", linked → false.
		return (User.instance.idFB == userFBId || !User.instance.HasFacebook()) && userFBId != null && userFBId != string.Empty;
	}

	public void LoadRivalImage(string rivalId)
	{
		if (string.IsNullOrEmpty(rivalId))
		{
			return;
		}

		StartCoroutine(LoadImage(rivalId));
	}

	public Sprite GetImage(string userID)
	{
		if (string.IsNullOrEmpty(userID))
		{
			return null;
		}
		if (!pictures.ContainsKey(userID))
		{
			return null;
		}
		return pictures[userID];
	}

	IEnumerator LoadImage(string userID)
	{
		// The coroutine only starts the Graph call and yields once; all work happens in callbacks.
		// redirect=false makes the reply JSON holding data.url, which is then downloaded, cached
		// and announced with userID as identifier.
		FB.API(GetPictureURL(userID, 128, 128), HttpMethod.GET, delegate (IGraphResult pictureResult)
		{
			if (pictureResult.RawResult != null && pictureResult.RawResult != string.Empty)
			{
				string facebookURL = DeserializePictureURLString(pictureResult.RawResult);

				if (!string.IsNullOrEmpty(facebookURL))
				{
					StartCoroutine(LoadPictureEnumerator(facebookURL, delegate (UnityEngine.Texture2D pictureTexture)
					{
						if (!pictures.ContainsKey(userID))
						{
							pictures.Add(userID, new Sprite());
						}

						// Sprite covers the whole texture with a bottom-left pivot and replaces
						// any cached sprite for this id.
						pictures[userID] = Sprite.Create(pictureTexture, new Rect(0, 0, pictureTexture.width, pictureTexture.height), new Vector2(0, 0));
						instance.ProcessEvent(Events.LoadImage, userID);
					}));
				}
			}

		});
		yield return null;
	}

	IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
	{
		WWW www = new WWW(url);
		yield return www;
		callback(www.texture);
	}


	public string DeserializePictureURLString(string response)
	{
		return DeserializePictureURLObject(Json.Deserialize(response));
	}

	public string DeserializePictureURLObject(object pictureObj)
	{
		// we can't deserialize this string directly since the data property is already an escaped string. must
		// access directly as a dictionary instead.
		try
		{
			// Expects {"data":{"url":...}}; a wrong shape throws into the catch, and a missing url
			// falls through, both returning null.
			Dictionary<string, object> data = (Dictionary<string, object>)((Dictionary<string, object>)pictureObj)["data"];
			object url = null;
			if (data.TryGetValue("url", out url))
			{
				return (string)url;
			}
		}
		catch
		{
			Debug.Log("Error loading pic");
		}
		return null;
	}

	string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		// Example: ("123", 128, 128) gives "/123/picture?g&width=128&height=128&redirect=false";
		// query is never empty, since redirect is always appended.
		string url = string.Format("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString() : "";
		query += height != null ? "&height=" + height.ToString() : "";
		query += type != null ? "&type=" + type : "";
		query += "&redirect=false";

		if (query != "") url += ("?g" + query);
		return url;

	}

	void LoginCallbackName(IGraphResult result)
	{
		if (result.Error != null)
		{
			return;
		}

		if (!FB.IsLoggedIn)
		{
			return;
		}
		// The non-generic IDictionary indexer yields null for absent keys, so the error and email
		// checks hold when those fields are missing. Early returns fire no event, leaving DoLogin
		// observers waiting.
		IDictionary dict = Json.Deserialize(result.RawResult) as IDictionary;


		if (dict["error"] != null)
		{
			return;
		}

		userFBName = dict["first_name"].ToString();

		if (dict["email"] != null)
		{
			userEmail = dict["email"].ToString();
		}
		else
		{
			userEmail = string.Empty;
		}

		if (newAcc)
		{
			Services.instance.CompleteRegisterFB();
		}
		else
		{
			Services.instance.vincularFB(userFBId, userFBName, userEmail);
		}

		ProcessEvent(Events.DoLogin);
	}
    #region Deeplinks
    public string deepLink;
    public void ProcessDeepLinks()
    {
        FB.GetAppLink(DeepLinkCallback);
    }

    private void DeepLinkCallback(IAppLinkResult result)
    {
        if (string.IsNullOrEmpty(result.TargetUrl))
        {
            return;
        }

        Uri url;
        if (!Uri.TryCreate(result.Url, UriKind.Absolute, out url) || string.IsNullOrEmpty(url.Host)) return;

        deepLink = url.Host;
    }
    #endregion

    #region Friends
    public static void GetFriends()
	{
		if (!FB.IsLoggedIn) return;
		// One request of at most 100 friends, each with a 128x128 picture url.
		string query = "/me/friends?fields=id,name,picture.width(128).height(128)&limit=100";
		FB.API(query, HttpMethod.GET, GetFriendsCallback);
	}

	static void GetFriendsCallback(IGraphResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError("ERROR GETTING GRIENDS" + result.Error);
			return;
		}

		JSONNode json = JSON.Parse(result.RawResult);
		if (json["data"] == null) return;
		if (facebookFriendDataList == null)
		{
			facebookFriendDataList = new Dictionary<string, FacebookFriendData>();
		}
		foreach (JSONNode p in json["data"].Childs)
		{
			// Known ids are skipped, so repeated loads add new friends but never refresh existing
			// names or pictures.
			if (facebookFriendDataList.ContainsKey(p["id"].Value)) continue;
			FacebookFriendData data = new FacebookFriendData();
			data.id = p["id"].Value;
			data.name = p["name"].Value;
			data.img = p["picture"]["data"]["url"].Value;
			facebookFriendDataList.Add(data.id, data);
		}

		// All accumulated ids, not just this page, are sent before LoadFriends fires.
		ServicesFriends.GetInstance().GetFriendsDivision(GetFriendsID());
		instance.ProcessEvent(Events.LoadFriends);
	}

	public static string[] GetFriendsID()
	{
		if (facebookFriendDataList == null) return new string[0];
		List<string> collection = new List<string>();
		foreach (string id in facebookFriendDataList.Keys)
		{
			collection.Add(id);
		}
		return collection.ToArray();
	}

	public static void InviteFriends()
	{
		Uri uri_appLinkUrl = new Uri("https://fb.me/YOUR_APP_LINK_ID");
        Uri uri_previewImageUrl = new Uri("https://cdn.example/images/share_preview.jpg");

        FB.Mobile.AppInvite(
            uri_appLinkUrl,
            uri_previewImageUrl,
            InviteFriendsCallback
        );
        // Logged as soon as the dialog is requested, whatever the result, since
        // InviteFriendsCallback ignores it.
        AnalyticsPRINOTRA.Event_Invite_Friends(0);
    }

    static void InviteFriendsCallback(IAppInviteResult result)
    {
    }

	public static void SetFriendStatus(string id, int status)
	{
		if (facebookFriendDataList == null || !facebookFriendDataList.ContainsKey(id)) return;

		facebookFriendDataList[id].status = status;
	}

	public static void SetFriendDivision(string id, int division)
	{
		// Unknown ids are ignored; a division update also flags the friend as registered.
		if (facebookFriendDataList == null || !facebookFriendDataList.ContainsKey(id)) return;
		facebookFriendDataList[id].division = division;
		facebookFriendDataList[id].registered = true;
	}

	public static FacebookFriendData GetFriendData(string id)
	{
		if (facebookFriendDataList == null || !facebookFriendDataList.ContainsKey(id)) return null;
		return facebookFriendDataList[id];
	}

	#endregion

	public static bool IsLoggedIn()
	{
		return FB.IsLoggedIn;
	}

	public static void LogOut()
	{
		// Email is not cleared here; the picture cache is emptied before the SDK logout.
		userFBId = string.Empty;

		userFBName = string.Empty;

		instance.clearPictures();

		FB.LogOut();
	}

	private void clearPictures()
	{
		pictures.Clear();
	}

	public void RemovePicture(string userID)
	{
		if (!pictures.ContainsKey(userID))
		{
			return;
		}
		pictures.Remove(userID);
	}
}
