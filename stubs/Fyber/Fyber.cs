// Stand-in for the Fyber ads SDK (FyberPlugin): start, rewarded-video requests and plays, raised through FyberCallback.
using System;

namespace FyberPlugin {

	public enum AdFormat { REWARDED_VIDEO }

	public enum AdStatus { OK, Error }

	public class Fyber {
		public static string AppId { get; private set; }
		public static bool Started { get; private set; }

		string appId;

		public static Fyber With (string appId) {
			return new Fyber { appId = appId };
		}

		public Fyber Start () {
			AppId = appId;
			Started = true;
			return this;
		}
	}

	public static class FyberCallback {
		public static event Action<string> NativeError;
		public static event Action<Ad> AdAvailable;
		public static event Action<AdResult> AdFinished;

		internal static void RaiseNativeError (string message) {
			if (NativeError != null) NativeError(message);
		}

		internal static void RaiseAdAvailable (Ad ad) {
			if (AdAvailable != null) AdAvailable(ad);
		}

		internal static void RaiseAdFinished (AdResult result) {
			if (AdFinished != null) AdFinished(result);
		}
	}

	public class Ad {
		public AdFormat AdFormat { get; internal set; }
		bool played;

		public void Start () {
			// Unlike the SDK, no video is shown here: the result is raised at once, and a second
			// Start on the same Ad gives Error instead of OK.
			AdResult result = new AdResult { AdFormat = AdFormat, Status = played ? AdStatus.Error : AdStatus.OK, Message = played ? "ad already played" : "finished" };
			played = true;
			FyberCallback.RaiseAdFinished(result);
		}
	}

	public class AdResult {
		public AdFormat AdFormat { get; internal set; }
		public AdStatus Status { get; internal set; }
		public string Message { get; internal set; }
	}

	public class RewardedVideoRequester {
		public static RewardedVideoRequester Create () {
			return new RewardedVideoRequester();
		}

		/// <summary>
		/// The flag is ignored in this stub, while the SDK uses it to decide whether the user gets
		/// a notice when the video is completed.
		/// </summary>
		public RewardedVideoRequester NotifyUserOnCompletion (bool notify) {
			return this;
		}

		/// <summary>
		/// This stub makes no network request and raises the answer before Request returns, where
		/// the SDK answers later.
		/// </summary>
		public void Request () {
			if (!Fyber.Started) FyberCallback.RaiseNativeError("Fyber was not started");
			else FyberCallback.RaiseAdAvailable(new Ad { AdFormat = AdFormat.REWARDED_VIDEO });
		}
	}
}
