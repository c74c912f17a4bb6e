// Stand-in for the Unity engine: WWW and WWWForm over HttpClient, textures, sprites and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	public sealed class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();
		public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value ?? "")); }
		public void AddField (string fieldName, int i) { AddField (fieldName, i.ToString ()); }
	}

	public sealed class WWW : CustomYieldInstruction {
		static readonly HttpClient client = new HttpClient ();
		internal static List<WWW> inFlight = new List<WWW> ();
		readonly Task<(byte[] body, string error)> task;

		public WWW (string url) : this (url, null) { }
		public WWW (string url, WWWForm form) {
			if (url.StartsWith ("file://")) task = Task.FromResult (ReadFile (url));
			else {
				task = Fetch (url, form);
				inFlight.Add (this);
			}
		}

		static (byte[], string) ReadFile (string url) {
			try { return (File.ReadAllBytes (new Uri (url).LocalPath), null); }
			catch (Exception e) { return (new byte[0], "Couldn't open file " + url + ": " + e.Message); }
		}

		static async Task<(byte[], string)> Fetch (string url, WWWForm form) {
			try {
				HttpResponseMessage r = form == null ? await client.GetAsync (url)
					: await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
				byte[] body = await r.Content.ReadAsByteArrayAsync ();
				return (body, r.IsSuccessStatusCode ? null : (int) r.StatusCode + " " + r.ReasonPhrase);
			} catch (Exception e) {
				return (new byte[0], e.Message);
			}
		}

		internal static void AwaitInFlight (int milliseconds) {
			DateTime end = DateTime.UtcNow.AddMilliseconds (milliseconds);
			foreach (WWW w in inFlight.ToArray ()) {
				TimeSpan left = end - DateTime.UtcNow;
				if (left > TimeSpan.Zero) w.task.Wait (left);
			}
			inFlight.RemoveAll (w => w.task.IsCompleted);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return task.Result.body; } }
		public string error { get { return task.Result.error; } }
		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString (b, skip, b.Length - skip);
			}
		}
		public Texture2D texture {
			get {
				byte[] b = bytes;
				// Only a PNG's width and height are read from its header, and no pixels are
				// decoded. Other data, JPEG included, gives an 8 by 8 texture, where Unity decodes
				// JPEG as well.
				bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D (BigEndian (b, 16), BigEndian (b, 20)) : new Texture2D (8, 8);
			}
		}
		static int BigEndian (byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	public class Texture : Object {
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class Texture2D : Texture {
		public Texture2D (int width, int height) { w = width; h = height; }
	}

	public sealed class Sprite : Object {
		public Texture2D texture { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class TextAsset : Object {
		internal TextAsset (byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; private set; }
		public string text { get { return new StreamReader (new MemoryStream (bytes), Encoding.UTF8).ReadToEnd (); } }
	}

	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			// Only TextAsset loads here, and any other type gives null; Unity loads any asset kind
			// from a Resources folder.
			if (!typeof (T).IsAssignableFrom (typeof (TextAsset))) return null;
			string full = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName (full);
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (full) + ".*").OrderBy (f => f.EndsWith (".json") ? 0 : 1).FirstOrDefault () : null;
			return file == null ? null : (T) (Object) new TextAsset (File.ReadAllBytes (file)) { name = Path.GetFileName (path) };
		}
	}
}
