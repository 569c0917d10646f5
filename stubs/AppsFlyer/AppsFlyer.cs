// Stand-in for the AppsFlyer attribution plugin, for running the scripts outside the engine: tracks
// nothing, so the device has no AppsFlyer id.
public static class AppsFlyer
{
	public static string getAppsFlyerId() => string.Empty;
}
