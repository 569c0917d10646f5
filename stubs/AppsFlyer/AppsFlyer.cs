// Stand-in for the AppsFlyer attribution plugin, for running the scripts outside the engine: tracks
// nothing, so the device has no AppsFlyer id.
public static class AppsFlyer
{
	public static string getAppsFlyerId() => string.Empty;
	public static void init(string devKey) { }
	public static void setCustomerUserID(string id) { }
	public static void trackRichEvent(string eventName, System.Collections.Generic.Dictionary<string, string> eventValues) { }
}
