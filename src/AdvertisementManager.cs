using SimpleJSON;

public static class AdvertisementManager {
	/// <summary>
	/// The configuration node from the login reply, kept as the server sent it.
	/// </summary>
	public static JSONNode config;

	public static void ConfigAdvertisement (JSONNode data) {
		config = data;
	}
}
