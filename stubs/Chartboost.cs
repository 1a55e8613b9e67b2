// Stand-in for the Chartboost SDK: no ad network; a cached ad is there until shown.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewardedVideos = new HashSet<CBLocation>();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

		/// <summary>
		/// Caches at once here, so hasInterstitial turns true straight away; the real SDK loads the
		/// ad over the network first.
		/// </summary>
		public static void cacheInterstitial(CBLocation location)
		{
			interstitials.Add(location);
			Console.WriteLine("Chartboost: interstitial cached");
		}

		public static void showInterstitial(CBLocation location)
		{
			interstitials.Remove(location);
			Console.WriteLine("Chartboost: interstitial shown");
		}

		public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

		public static void cacheRewardedVideo(CBLocation location)
		{
			rewardedVideos.Add(location);
			Console.WriteLine("Chartboost: rewarded video cached");
		}
	}
}
