using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
	public static bool IsReady ()
	{
		return Advertisement.IsReady ();
	}

	public static void ShowAd (string zoneId)
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show (zoneId, options);
	}

	static void HandleShowResult (ShowResult result)
	{
		// Only an ad watched to the end resumes the game.
		if (result == ShowResult.Finished) {
			GameEndManager.instance.StartGameOnAdsEnd ();
		}
	}
}
