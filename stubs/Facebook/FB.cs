// Stand-in for the Facebook SDK (Facebook.Unity): log-in, Graph API, app links and invites answered from a host-set account.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Facebook.Unity {

	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult {
		string Error { get; }
		string RawResult { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IAppLinkResult : IResult {
		string Url { get; }
		string TargetUrl { get; }
	}

	class Result : ILoginResult, IGraphResult, IAppInviteResult, IAppLinkResult {
		public string Error { get; set; }
		public string RawResult { get; set; }
		public string Url { get; set; }
		public string TargetUrl { get; set; }
	}

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	// Stand-in only: the account the fake Facebook answers for.
	public class FBAccount {
		public string UserId;
		public string FirstName;
		public string Email;
		public List<(string Id, string Name)> Friends = new List<(string Id, string Name)>();
		public string PictureFile;
		public string AppLink;
		public bool SessionSaved;
		public List<string> SessionPermissions = new List<string> { "public_profile", "email", "user_friends" };
	}

	public static class FB {
		static FBAccount account;

		public static bool IsLoggedIn {
			get { return AccessToken.CurrentAccessToken != null; }
		}

		// Stand-in only: sets (or with null removes) the account; a saved session logs it in at once.
		public static void SetAccount (FBAccount a) {
			account = a;
			AccessToken.CurrentAccessToken = a != null && a.SessionSaved ? new AccessToken { UserId = a.UserId, Permissions = a.SessionPermissions.ToList() } : null;
		}

		/// <summary>
		/// Grants every requested permission at once with no dialog in this stub, unlike the SDK,
		/// where the user sees a login prompt and can decline.
		/// </summary>
		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			Result r = new Result();
			if (account == null) {
				r.Error = "No Facebook account on this device";
			} else {
				AccessToken.CurrentAccessToken = new AccessToken { UserId = account.UserId, Permissions = permissions.ToList() };
				r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "user_id", account.UserId }, { "granted_permissions", string.Join(",", permissions) } });
			}
			if (callback != null) callback(r);
		}

		public static void LogOut () {
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Answers only me, picture and friends queries from the local account and ignores method,
		/// unlike the SDK, which sends the query to the Graph API over the network.
		/// </summary>
		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) {
			Result r = new Result();
			object reply = IsLoggedIn ? Answer(query) : null;
			if (reply == null) {
				r.Error = IsLoggedIn ? "Unsupported request: " + query : "Not logged in";
				r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", r.Error } } } });
			} else {
				r.RawResult = JsonSerializer.Serialize(reply);
			}
			if (callback != null) callback(r);
		}

		public static void GetAppLink (FacebookDelegate<IAppLinkResult> callback) {
			string link = account == null ? null : account.AppLink;
			Result r = new Result { Url = link, TargetUrl = link };
			r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "url", link }, { "target_url", link } });
			if (callback != null) callback(r);
		}

		public static class Mobile {
			/// <summary>
			/// Reports completion without showing anything, unlike the SDK, which opens an invite
			/// dialog.
			/// </summary>
			public static void AppInvite (Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback) {
				Result r = new Result();
				if (!IsLoggedIn) r.Error = "Not logged in";
				else r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "didComplete", true } });
				if (callback != null) callback(r);
			}
		}

		static object Answer (string query) {
			string path = query.Split('?')[0].Trim('/');
			string q = query.Contains("?") ? query.Substring(query.IndexOf('?') + 1) : "";
			Dictionary<string, string> args = q.Split('&').Where(p => p.Contains("=")).ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)));
			string[] parts = path.Split('/');
			string id = parts[0] == "me" ? account.UserId : parts[0];
			string fields;
			args.TryGetValue("fields", out fields);

			if (parts.Length == 1 && id == account.UserId) {
				Dictionary<string, object> me = new Dictionary<string, object> { { "id", account.UserId } };
				foreach (string f in (fields ?? "").Split(',')) {
					if (f == "first_name" || f == "name") me[f] = account.FirstName;
					if (f == "email" && account.Email != null) me[f] = account.Email;
				}
				return me;
			}
			if (parts.Length == 2 && parts[1] == "picture") {
				if (id != account.UserId && !account.Friends.Any(f => f.Id == id)) return null;
				return new Dictionary<string, object> { { "data", Picture(id, ArgInt(args, "width"), ArgInt(args, "height")) } };
			}
			if (parts.Length == 2 && parts[1] == "friends" && id == account.UserId) {
				int limit = ArgInt(args, "limit") > 0 ? ArgInt(args, "limit") : 25;
				List<object> data = new List<object>();
				foreach ((string Id, string Name) f in account.Friends.Take(limit)) {
					Dictionary<string, object> friend = new Dictionary<string, object> { { "id", f.Id }, { "name", f.Name } };
					Match pic = Regex.Match(fields ?? "", @"picture(\.width\((\d+)\))?(\.height\((\d+)\))?");
					if (pic.Success) friend["picture"] = new Dictionary<string, object> { { "data", Picture(f.Id, ParseInt(pic.Groups[2].Value), ParseInt(pic.Groups[4].Value)) } };
					data.Add(friend);
				}
				return new Dictionary<string, object> { { "data", data }, { "summary", new Dictionary<string, object> { { "total_count", account.Friends.Count } } } };
			}
			return null;
		}

		static int ArgInt (Dictionary<string, string> args, string key) {
			string v;
			return args.TryGetValue(key, out v) ? ParseInt(v) : 0;
		}

		static int ParseInt (string s) {
			int v;
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		static Dictionary<string, object> Picture (string id, int width, int height) {
			width = width > 0 ? width : 50;
			height = height > 0 ? height : width;
			// Picture URLs point to local files, with a generated placeholder PNG for anyone
			// without a set picture, unlike the Graph API, which returns web image addresses.
			string file = id == account.UserId && account.PictureFile != null ? Path.GetFullPath(account.PictureFile) : PlaceholderPng(width, height);
			return new Dictionary<string, object> { { "height", height }, { "width", width }, { "url", new Uri(file).AbsoluteUri } };
		}

		static string PlaceholderPng (int width, int height) {
			string file = Path.Combine(Path.GetTempPath(), "fb-placeholder-" + width + "x" + height + ".png");
			if (!File.Exists(file)) {
				string part = file + "." + Guid.NewGuid().ToString("N");
				File.WriteAllBytes(part, Png(width, height));
				File.Move(part, file, true);
			}
			return file;
		}

		static byte[] Png (int width, int height) {
			byte[] raw = new byte[(width * 4 + 1) * height];
			for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (width * 4 + 1) == 0 ? 0 : 255);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] ihdr = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
			BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk (MemoryStream png, string type, byte[] data) {
			byte[] head = new byte[8];
			BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(tail, ~crc);
			png.Write(head);
			png.Write(data);
			png.Write(tail);
		}
	}
}
