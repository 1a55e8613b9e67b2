// Stand-in for Unity Ads: a video ad is always ready, and showing one plays it to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() => true;

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Unity Ads: a video ad plays to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}

// Only imported by the scripts.
namespace UnityEngine.UI { }
