using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Facebook.Unity;
using ChartboostSDK;

#if UNITY_ANDROID
using GooglePlayGames;
#endif

public class GameEndManager: MonoBehaviour
{
	public GameObject Player;

	public GameObject AdsButton;
	public UISprite SoundImage;
	bool RecallTwitter=true;

	public GameObject PlayerSpawner;

	

	GameObject INAPPGameObject;
	AudioSource AudioSc;

	public static bool CanGoBack;

	public static GameEndManager instance=null;

	public GameObject WatchToResumeBtn,GameEndPannel;
	bool shareAtStart=false;

	public UILabel mileStoneLabel;

	void Awake()
	{
		instance=this;
	}

	void CheckAdsStatus ()
	{
		

	}


		

	// Use this for initialization
	void Start ()
	{
		CanGoBack = false;

		if (PlayerPrefs.GetInt ("Ads", 0) == 1) {
			AdsButton.SetActive (false);
		}

		

		INAPPGameObject = GameObject.FindGameObjectWithTag ("IAP");

		AudioSc = PlayerSpawner.GetComponent<AudioSource> ();

		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			SoundImage.spriteName = "sound_bt_mute";
			AudioSc.mute = true;
		} else if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			SoundImage.spriteName = "sound_bt";
			AudioSc.mute = false;
		}
		shareAtStart = false;

		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void didCompleteRewardedVideo(CBLocation location, int Reward)
	{
		StartGameOnAdsEnd ();
	}

	// Update is called once per frame
	void Update ()
	{

		if (Input.GetKeyDown (KeyCode.Escape) && CanGoBack) {
			Application.LoadLevel ("Selection");
		}

	}

	public void Retry ()
	{
		Application.LoadLevel ("Game Play");
	}

	public void WatchToResume()
	{
		
		// Showing an ad when the user clicks the button:
		if (UnityAdsHelper.IsReady()) {
			
			string zoneId = null;
			UnityAdsHelper.ShowAd(zoneId);

			Facebook.Unity.Example.FacebookSharing.instance.googleAnalytics.LogScreen ("WatchedUnityAds");

		}


	}

	public void StartGameOnAdsEnd()
	{
		
				PlayerSpawner.GetComponent<CamelSpawner> ().ResumeGameplay ();
				WatchToResumeBtn.SetActive (false);
				Invoke ("DeactivateGameEndPannel", 1.5f);

	}

	void DeactivateGameEndPannel()
	{
		GameEndPannel.SetActive (false);
	}

	public void GoToMainMenu ()
	{
		

		if (PlayerPrefs.GetInt ("Ads", 0) != 1) {
			AdsControllerScript.hideBanner ();
		}

		Application.LoadLevel ("Title Screen");
	}



	public void BuyNoAds ()
	{
		INAPPGameObject.SendMessage ("buyNoAds");
	}

	public void RestoreAds ()
	{
		INAPPGameObject.SendMessage ("restoreAds");
	}

	public void ToggleSound ()
	{
		if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			SoundImage.spriteName = "sound_bt_mute";
			PlayerPrefs.SetInt ("Sound", 0);
			AudioSc.mute = true;
		} else if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			SoundImage.spriteName = "sound_bt";
			PlayerPrefs.SetInt ("Sound", 1);
			AudioSc.mute = false;
		}
	}


	public void ShowLeaderboard()
	{
		GoogleLeaderboardd._instance.showLeaderboardUI ();
		Debug.Log ("ShowLeaderboard");
	}
	public void OnTwitterButtonClicked ()
	{
		Application.OpenURL("http://twitter.com/ExampleStudio");

	}

	public void OnFacebookButtonClicked ()
	{
		Application.OpenURL("http://www.facebook.com/ExampleGamePage");
	}

	public void showAchievementUI()
	{
		Debug.Log ("Please show my achievements UI");
		if (Social.localUser.authenticated == true)
		{
			Social.ShowAchievementsUI ();
		}
	}


	public void TwitterShare()
	{
		Fabric.Internal.Twitter.TwitterInit.instance.startLogin ();
	}
	public void FaceBookShare()
	{
		Facebook.Unity.Example.FacebookSharing.instance.FBShare ();
	}

}
