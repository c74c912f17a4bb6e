// Stand-in for the SimpleJSON library (JSONNode, JSON.Parse), built on System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON {

	/// <summary>
	/// Wraps a System.Text.Json tree; a missing key yields a shared node that equals null.
	/// </summary>
	public class JSONNode {
		readonly JsonNode node;
		readonly bool missing;

		internal JSONNode (JsonNode node, bool missing) {
			this.node = node;
			this.missing = missing;
		}

		static readonly JSONNode Missing = new JSONNode(null, true);

		bool IsNull {
			get { return missing || node == null; }
		}

		public JSONNode this [string key] {
			get {
				JsonObject obj = node as JsonObject;
				JsonNode child;
				if (obj == null || !obj.TryGetPropertyValue(key, out child)) return Missing;
				return new JSONNode(child, false);
			}
		}

		public IEnumerable<JSONNode> Childs {
			get {
				if (node is JsonArray) {
					foreach (JsonNode child in (JsonArray)node) yield return new JSONNode(child, false);
				} else if (node is JsonObject) {
					foreach (KeyValuePair<string, JsonNode> pair in (JsonObject)node) yield return new JSONNode(pair.Value, false);
				}
			}
		}

		public string Value {
			get {
				JsonValue v = node as JsonValue;
				if (missing || v == null) return "";
				switch (v.GetValueKind()) {
					case JsonValueKind.String: return v.GetValue<string>();
					case JsonValueKind.True: return "true";
					case JsonValueKind.False: return "false";
					default: return v.ToJsonString();
				}
			}
		}

		public double AsDouble {
			get {
				double d;
				if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
				bool b;
				if (bool.TryParse(Value, out b)) return b ? 1 : 0;
				return 0;
			}
		}

		public int AsInt {
			get { return (int)AsDouble; }
		}

		public float AsFloat {
			get { return (float)AsDouble; }
		}

		public bool AsBool {
			get {
				bool b;
				if (bool.TryParse(Value, out b)) return b;
				// Text that is not true or false counts as true only when it parses as a non-zero
				// number; SimpleJSON treats any non-empty text, even "0", as true.
				return AsDouble != 0;
			}
		}

		public static implicit operator string (JSONNode n) {
			return n == null ? null : n.Value;
		}

		public static bool operator == (JSONNode a, object b) {
			if (b == null) return ReferenceEquals(a, null) || a.IsNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (JSONNode a, object b) {
			return !(a == b);
		}

		public override bool Equals (object obj) {
			return this == obj;
		}

		public override int GetHashCode () {
			return node == null ? 0 : node.GetHashCode();
		}

		public override string ToString () {
			if (missing) return "";
			return node == null ? "null" : node.ToJsonString();
		}
	}

	public static class JSON {
		public static JSONNode Parse (string text) {
			if (string.IsNullOrWhiteSpace(text)) return null;
			return new JSONNode(JsonNode.Parse(text), false);
		}
	}
}
