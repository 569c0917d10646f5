// Stand-in for the AndroidNativeAudio plugin, for running the scripts outside the engine: no native
// player; load hands out sound ids and plays nothing.
public static class AndroidNativeAudio
{
	static int loaded;
	public static void makePool(int maxStreams) { }
	public static int load(string audioFile) => ++loaded;
}
