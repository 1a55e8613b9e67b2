/*
 * Holds one AdMob banner and one interstitial in static fields, created once for the class, and
 * offers static calls to load either one and to show or hide the banner; callers show the public
 * interstitial themselves.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsControllerScript : MonoBehaviour
{
	const string BANNER_AD_UNIT_ID = "BANNER_AD_UNIT_ID";

	const string INTERSTITIAL_AD_UNIT_ID = "INTERSTITIAL_AD_UNIT_ID";

	static BannerView banner = new BannerView (BANNER_AD_UNIT_ID);

	// Stays unloaded, so never shown, until RequestInterstitial loads it.
	public static InterstitialAd interstitial = new InterstitialAd (INTERSTITIAL_AD_UNIT_ID);

	public static void RequestBanner ()
	{
		banner.LoadAd ();
	}

	public static void RequestInterstitial ()
	{
		interstitial.LoadAd ();
	}

	public static void showBanner ()
	{
		banner.Show ();
	}

	public static void hideBanner ()
	{
		banner.Hide ();
	}
}
