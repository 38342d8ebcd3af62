// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): the ad network cannot be had, so no ad is ever ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
		}

		public static bool isReady()
		{
			return false;
		}

		public static void Show()
		{
			Show(null, null);
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("[Ads] Unity video ad asked: not available");
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Failed);
		}
	}
}
