// Stand-in for the Google Analytics plugin (GoogleAnalyticsV3 and its hit builders): keeps each hit in memory and logs it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public class Hit {
		public string Type;
		public Dictionary<string, string> Parameters;
	}

	// Stand-in only: every hit sent in this process, oldest first.
	public static List<Hit> Hits = new List<Hit>();

	public string UserIDOverride { get; private set; }

	public void SetUserIDOverride (string userID) {
		UserIDOverride = userID;
	}

	public void LogScreen (string title) {
		Send("screenview", new Dictionary<string, string> { { "screen", title } });
	}

	public void LogEvent (EventHitBuilder builder) {
		Send("event", builder.parameters);
	}

	public void LogTransaction (TransactionHitBuilder builder) {
		Send("transaction", builder.parameters);
	}

	public void LogItem (ItemHitBuilder builder) {
		Send("item", builder.parameters);
	}

	/// <summary>
	/// Unlike the plugin, nothing leaves the process here: the hit is copied into Hits and written
	/// to the Unity log, with the user id override added as uid.
	/// </summary>
	void Send (string type, Dictionary<string, string> parameters) {
		Hit hit = new Hit { Type = type, Parameters = new Dictionary<string, string>(parameters) };
		if (UserIDOverride != null) hit.Parameters["uid"] = UserIDOverride;
		Hits.Add(hit);
		Debug.Log("GA " + type + ": " + string.Join(", ", hit.Parameters.Select(p => p.Key + "=" + p.Value)));
	}
}

public abstract class HitBuilder<T> where T : HitBuilder<T> {
	internal Dictionary<string, string> parameters = new Dictionary<string, string>();

	protected T Set (string key, object value) {
		parameters[key] = System.Convert.ToString(value, CultureInfo.InvariantCulture);
		return (T)this;
	}

	public T SetCustomDimension (int index, string value) {
		return Set("cd" + index, value);
	}

	public T SetCustomMetric (int index, string value) {
		return Set("cm" + index, value);
	}
}

public class EventHitBuilder : HitBuilder<EventHitBuilder> {
	public EventHitBuilder SetEventCategory (string category) { return Set("category", category); }
	public EventHitBuilder SetEventAction (string action) { return Set("action", action); }
	public EventHitBuilder SetEventLabel (string label) { return Set("label", label); }
	public EventHitBuilder SetEventValue (long value) { return Set("value", value); }
}

public class TransactionHitBuilder : HitBuilder<TransactionHitBuilder> {
	public TransactionHitBuilder SetTransactionID (string id) { return Set("transactionID", id); }
	public TransactionHitBuilder SetAffiliation (string affiliation) { return Set("affiliation", affiliation); }
	public TransactionHitBuilder SetRevenue (double revenue) { return Set("revenue", revenue); }
	public TransactionHitBuilder SetTax (double tax) { return Set("tax", tax); }
	public TransactionHitBuilder SetShipping (double shipping) { return Set("shipping", shipping); }
	public TransactionHitBuilder SetCurrencyCode (string code) { return Set("currencyCode", code); }
}

public class ItemHitBuilder : HitBuilder<ItemHitBuilder> {
	public ItemHitBuilder SetTransactionID (string id) { return Set("transactionID", id); }
	public ItemHitBuilder SetName (string name) { return Set("name", name); }
	public ItemHitBuilder SetSKU (string sku) { return Set("sku", sku); }
	public ItemHitBuilder SetCategory (string category) { return Set("category", category); }
	public ItemHitBuilder SetPrice (double price) { return Set("price", price); }
	public ItemHitBuilder SetQuantity (long quantity) { return Set("quantity", quantity); }
	public ItemHitBuilder SetCurrencyCode (string code) { return Set("currencyCode", code); }
}
