// Stand-in for the engine's ads service, for running the scripts outside the engine: no ad is ever
// ready, Show shows nothing and reports that no ad was watched.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported => false;
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady() => false;
		public static void Show() => Show(null, null);
		public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(ShowResult.Failed);
	}
}
