// Stand-in for Google Mobile Ads (AdMob): no ad network; it prints what the screen would show.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		string adUnitId;

		public BannerView(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd() => Console.WriteLine("AdMob: banner " + adUnitId + " requested");

		public void Show() => Console.WriteLine("AdMob: banner shown");

		public void Hide() => Console.WriteLine("AdMob: banner hidden");
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd()
		{
			loaded = true;
			Console.WriteLine("AdMob: interstitial " + adUnitId + " requested");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Console.WriteLine("AdMob: interstitial shown");
		}
	}
}
