/*
 * Signs the local user in through Unity's Social API at Start, then reports scores to one fixed
 * leaderboard, marks achievements fully done (100) and opens the leaderboard screen; Awake
 * publishes the instance in _instance.
 */
using UnityEngine;

public class GoogleLeaderboardd : MonoBehaviour
{
	const string LEADERBOARD_ID = "LEADERBOARD_ID_DISTANCE";

	public static GoogleLeaderboardd _instance;

	void Awake ()
	{
		_instance = this;
	}

	void Start ()
	{
		Social.localUser.Authenticate (success => Debug.Log ("Signed in: " + success));
	}

	public void postMyHighScore (int score)
	{
		Social.ReportScore (score, LEADERBOARD_ID, null);
	}

	public void UnlockScoreAchievement (string id)
	{
		Social.ReportProgress (id, 100.0, null);
	}

	public void showLeaderboardUI ()
	{
		Social.ShowLeaderboardUI ();
	}
}
