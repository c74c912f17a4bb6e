using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Texts from Resources/strings.json; a missing key gives the key itself. Texts come in capitals
/// unless mayusculas is false.
/// </summary>
public static class I18NDictionary {
	static Dictionary<string, string> textos;

	public static string Get (string key, bool mayusculas = true) {
		if (textos == null) {
			textos = JsonSerializer.Deserialize<Dictionary<string, string>> (Resources.Load<TextAsset> ("strings").text);
		}
		string texto;
		if (!textos.TryGetValue (key, out texto)) {
			texto = key;
		}
		return mayusculas ? texto.ToUpperInvariant () : texto;
	}
}
