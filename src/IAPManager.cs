using UnityEngine;

/// <summary>
/// Receives GameEndManager's "buyNoAds" and "restoreAds" messages and asks the store for the no-ads
/// product; only a paid answer turns the ads off.
/// </summary>
public class IAPManager : MonoBehaviour
{
	const string NO_ADS_PRODUCT_ID = "NO_ADS_PRODUCT_ID";

	void buyNoAds ()
	{
		if (AppStore.Buy (NO_ADS_PRODUCT_ID)) {
			RemoveAds ();
		}
	}

	void restoreAds ()
	{
		if (AppStore.Restore (NO_ADS_PRODUCT_ID)) {
			RemoveAds ();
		}
	}

	void RemoveAds ()
	{
		PlayerPrefs.SetInt ("Ads", 1);
		AdsControllerScript.hideBanner ();
	}
}
