/*
 * Plays the Game Play scene through Program.Start and Program.Command and checks labels, sprite
 * names, PlayerPrefs values and printed lines. Play rebuilds the scene after zeroing the saved
 * high score, coins and sound and after setting the ads flag; Run feeds commands and returns only
 * the text they printed. Waits are given in seconds and run as frames of 1/30 s, so the expected
 * numbers depend on that frame length. PlayerPrefs, Constants, the store flag and the ad stubs are
 * static and outlive each Play.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The game keeps static state, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static StringWriter output;

	// A new "Game Play" scene through the start, on a device with no score, coins or sound saved.
	static string Play(int ads = 0)
	{
		// Output is captured before Start, so start-up prints such as the SDK and ad lines are
		// returned; keys are zeroed, not removed, because other saved values carry over between
		// tests.
		output = new StringWriter();
		Console.SetOut(output);
		foreach (string key in new[] { "HighScore", "TotalCoins", "Sound" }) PlayerPrefs.SetInt(key, 0);
		PlayerPrefs.SetInt("Ads", ads);
		Program.Start();
		return output.ToString();
	}

	// Types the commands into the start and returns what they printed.
	static string Run(params string[] commands)
	{
		// An offset into the one shared writer, so earlier output is left out.
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) Program.Command(command);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Gives the most recently created object of that name and throws when there is none.
	/// </summary>
	static GameObject Find(string name) => Engine.scene.Last(o => o.name == name);

	static string Text(string name) => Find(name).GetComponent<UILabel>()?.text ?? Find(name).GetComponent<UISprite>().spriteName;

	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	/// <summary>
	/// Five hurdle drops, each followed by one frame; the game-over test expects 100 % damage after
	/// them.
	/// </summary>
	static string Die() => Run("Hurdles", "Hurdles", "Hurdles", "Hurdles", "Hurdles");

	[Fact]
	public void FirstRocketAtThreeSecondsAndNoSecondWhileItIsOnScreen()
	{
		Play();
		// 3.1 s is 93 frames; the next 2.3 s, which is 69 frames, should spawn no second rocket.
		Assert.Equal(1, Count(Run("3.1"), "RocketSpawned"));
		Assert.Equal(0, Count(Run("2.3"), "RocketSpawned"));
	}

	[Fact]
	public void RetryWhileARocketIsOnScreenStillSpawnsRockets()
	{
		Play();
		Run("4");
		Assert.Equal(1, Count(Run("Retry", "3.1"), "RocketSpawned"));
	}

	[Fact]
	public void TheRunCountsDownThenDistanceScoreAndTimerMove()
	{
		Play();
		Run("PowerUp");
		Assert.Equal("3", Text("StartCountDown"));
		// Waits add up: 1.2, 0.7 and 1.2 s are 36, 21 and 36 frames, so GO is expected about 3.1 s
		// after the PowerUp frame.
		Run("1.2");
		Assert.Equal("2", Text("StartCountDown"));
		Run("0.7");
		Assert.Equal("1", Text("StartCountDown"));
		Run("1.2");
		Assert.Equal("GO", Text("StartCountDown"));
		Run("3");
		Assert.False(Find("StartCountDown").activeSelf);
		int score = int.Parse(Text("Score").Replace("KM", "")), timer = int.Parse(Text("CheckpointTimer"));
		int meter = int.Parse(Text("SpeedMeterLabel"));
		Run("3");
		// Over 90 frames, score and meter should rise by 6 and the timer should fall by 6, which
		// is 2 per second.
		Assert.Equal(score + 6, int.Parse(Text("Score").Replace("KM", "")));
		Assert.Equal(meter + 6, int.Parse(Text("SpeedMeterLabel")));
		Assert.Equal(timer - 6, int.Parse(Text("CheckpointTimer")));
		Assert.InRange(Constants.game_speed, 4f, 4.02f);
	}

	[Fact]
	public void SpeedometerSpriteFollowsTheSpeedBands()
	{
		Play();
		Run("PowerUp");
		// Waits add up, so the sprite is checked at 0.2, 1.2, 3.2, 6.6, 7.1, 7.4, 7.8 and 9.8 s
		// after the PowerUp frame.
		foreach ((string seconds, string sprite) in new[] { ("0.2", "speedometer 1"), ("1", "speedometer_2"), ("2", "speedometer_3"),
			("3.4", "speedometer_3"), ("0.5", "speedometer_4"), ("0.3", "speedometer_5"), ("0.4", "speedometer_6"), ("2", "speedometer_6") })
		{
			Run(seconds);
			Assert.Equal(sprite, Text("Speedometer"));
		}
	}

	[Fact]
	public void LapsShowTheirNumberAddTimeAndGetLonger()
	{
		Play();
		Run("PowerUp", "13.3");
		int timer = int.Parse(Text("CheckpointTimer"));
		Assert.False(Find("TimeAddedUI").activeSelf);
		Run("0.5");
		Assert.Equal("Lap 1 Completed", Text("LapCompleted"));
		Assert.True(Find("TimeAddedUI").activeSelf);
		// The lap is expected to add 20, net of the 1 that the shown timer drops over those 15
		// frames.
		Assert.Equal(timer - 1 + 20, int.Parse(Text("CheckpointTimer")));
		Run("PowerUp", "2");
		Assert.False(Find("TimeAddedUI").activeSelf);
		Run("8");
		Assert.Equal("Lap 1 Completed", Text("LapCompleted"));
		Run("0.5");
		Assert.Equal("Lap 2 Completed", Text("LapCompleted"));
	}

	[Fact]
	public void SpawnerSendsRocketsRobotsThenABossAndStartsAgain()
	{
		Play();
		// 19.9 s is 597 frames for five rockets; the next 86.9 s is 2607 frames for 17 robots.
		string rockets = Run("19.9");
		Assert.Equal(5, Count(rockets, "RocketSpawned"));
		Assert.Equal(0, Count(rockets, "RobotsSpawned"));
		string robots = Run("86.9");
		Assert.Equal(0, Count(robots, "RocketSpawned"));
		Assert.Equal(17, Count(robots, "RobotsSpawned"));
		Assert.Equal(0, Count(robots, "BossSpawned"));
		// A robot still on screen at the boss's first try only delays the boss.
		EnemySpawnTimings.isEnemyDestroyed = false;
		Assert.Equal(0, Count(Run("0.3"), "BossSpawned"));
		EnemySpawnTimings.isEnemyDestroyed = true;
		Assert.Equal(1, Count(Run("5"), "BossSpawned"));
		string again = Run("6");
		Assert.Contains("Spawning Rockets", again);
		Assert.Equal(1, Count(again, "RocketSpawned"));
	}

	[Fact]
	public void PooledEnemiesMoveAndGoBackToThePool()
	{
		Play();
		Run("1.9");
		Assert.Contains(Find("PalmTree").GetComponent<SpriteRenderer>().sprite.name, new[] { "palm_tree_1", "palm_tree_2" });
		// The palm starts at 10 and the villain at 12, so these ranges are how far each is
		// expected to move in 1.9 s plus the start frame.
		Assert.InRange(Find("PalmTree").transform.position.x, 9.5f, 9.7f);
		Assert.InRange(Find("Villan").transform.position.x, 6.6f, 7f);
		Assert.Equal(9f, Find("FireEnemy").transform.position.x);
		Run("0.5");
		Assert.True(Find("FireEnemy").transform.position.x < 9f);
		Run("1.6");
		Assert.False(Find("FireEnemy").activeSelf);
		Run("10.9");
		Assert.Equal(0f, Find("Villan").transform.position.y);
		Run("0.5");
		Assert.False(Find("Villan").activeSelf);
	}

	[Fact]
	public void OnSomeActivationsTheFireBulletFallsStopsAtOneAndIsResetInThePool()
	{
		// Plays fresh scenes, up to 40, until the bullet, built at y 3.39, is at or below 3 after
		// one second; if it never drops, the later checks fail.
		for (int i = 0; i < 40 && (i == 0 || Find("SunBullet").transform.position.y > 3f); i++)
		{
			Play();
			Run("1");
		}
		Run("2");
		Assert.InRange(Find("SunBullet").transform.position.y, 0.9f, 1f);
		Run("0.5");
		Assert.InRange(Find("SunBullet").transform.position.y, 0.9f, 1f);
		Run("0.6");
		Assert.False(Find("FireEnemy").activeSelf);
		// Expected back at the local offset BuildGamePlay gave it, with physics on again.
		Assert.Equal(new Vector3(0f, 0.39f, 0f), Find("SunBullet").transform.localPosition);
		Assert.False(Find("SunBullet").GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void HurdlesHurtAndPickupsHelp()
	{
		Play();
		// This is past the GO that the countdown test expects near 3.1 s.
		Run("3.6");
		string hit = Run("Hurdles");
		Assert.Equal("25 %", Text("DamagePercent"));
		Assert.Contains("(the phone vibrates)", hit);
		Assert.InRange(Constants.game_speed, 2.5f, 2.52f);
		Run("Heart");
		Assert.Equal("0 %", Text("DamagePercent"));
		Run("Heart");
		Assert.Equal("0 %", Text("DamagePercent"));
		int timer = int.Parse(Text("CheckpointTimer"));
		Run("Coin", "CoinsBonus", "TimeBonus");
		Assert.Equal("51", Text("Coins"));
		Assert.InRange(int.Parse(Text("CheckpointTimer")), timer + 4, timer + 5);
		Run("PowerUp");
		Assert.True(Find("Shield").activeSelf);
		// The shield is expected to take a hit and to last 11.8 s more, but to be gone 0.4 s
		// later.
		Run("Hurdles", "11.8");
		Assert.Equal("0 %", Text("DamagePercent"));
		Run("0.4", "Hurdles");
		Assert.False(Find("Shield").activeSelf);
		Assert.Equal("25 %", Text("DamagePercent"));
	}

	[Fact]
	public void GameOverSavesTheRunAndOpensTheEndScreen()
	{
		Play();
		Run("Coin", "6");
		Assert.DoesNotContain("Selection", Run("Escape"));
		string death = Die();
		Assert.Equal("100 %", Text("DamagePercent"));
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("YourScore"));
		Assert.Equal(5, PlayerPrefs.GetInt("Distance"));
		Assert.True(Find("WatchToResumeBtn").activeSelf);
		Assert.False(Find("GameEndPannel").activeSelf);
		death += Run("1.6");
		Assert.True(Find("GameEndPannel").activeSelf);
		Assert.Contains("Chartboost: interstitial shown", death);
		// The score is expected to be posted once over the death and the 3.6 s after it.
		Assert.Equal(1, Count(death + Run("2"), "Leaderboard LEADERBOARD_ID_DISTANCE: score 5"));
		Assert.Contains("LoadLevel \"Selection\"", Run("Escape"));
		// The stub's showInterstitial removed the cached Chartboost ad at the first death, so this
		// death is expected to use AdMob's.
		Run("WatchToResume", "2");
		Die();
		Assert.Contains("AdMob: interstitial shown", Run("1.6"));
		int best = PlayerPrefs.GetInt("HighScore");
		Run("Retry");
		Die();
		// A retry that dies at once is expected to score 0 and to leave the best unchanged.
		Assert.Equal(best, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("YourScore"));
	}

	[Fact]
	public void AchievementsAreReportedAsTheirDistancesPass()
	{
		Play();
		string run = "";
		// 66 rounds of a Heart, a TimeBonus and 4 s: 264 s of waits plus 132 one-frame drops.
		for (int i = 0; i < 66; i++) run += Run("Heart", "TimeBonus", "4");
		Assert.True(PlayerManagerCamel.instance.DistanceToInteger > 505);
		int[] at = new[] { 100, 200, 300, 400, 500 }.Select(km => run.IndexOf("Achievement ACHIEVEMENT_ID_" + km + ": 100 %")).ToArray();
		Assert.All(at, index => Assert.True(index >= 0));
		// The positions of the achievements in the output must rise with the distance, and no
		// other achievement may be reported.
		Assert.Equal(at.OrderBy(index => index), at);
		Assert.Equal(5, Count(run, "Achievement "));
	}

	[Fact]
	public void EndScreenRetriesGoesToTheMenuAndTogglesTheSound()
	{
		Play();
		Run("5");
		Die();
		Run("Retry", "0.1");
		Assert.True(PlayerPrefs.GetInt("HighScore") > 0);
		Assert.Equal(PlayerPrefs.GetInt("HighScore") + " KM", Text("HighScore"));
		Assert.Equal("0 %", Text("DamagePercent"));
		Run("ToggleSound");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("sound_bt", Text("SoundButton"));
		Assert.False(Find("PlayerSpawner").GetComponent<AudioSource>().mute);
		Run("Retry");
		Assert.Equal("sound_bt", Text("SoundButton"));
		Assert.False(Find("Player").GetComponent<AudioSource>().mute);
		Run("ToggleSound");
		Assert.Equal("sound_bt_mute", Text("SoundButton"));
		Assert.True(Find("PlayerSpawner").GetComponent<AudioSource>().mute);
		string menu = Run("GoToMainMenu");
		Assert.Contains("AdMob: banner hidden", menu);
		Assert.Contains("LoadLevel \"Title Screen\"", menu);
	}

	[Fact]
	public void WatchingAnAdResumesTheRun()
	{
		Play();
		Run("3.6");
		Die();
		Run("1.6");
		string watched = Run("WatchToResume");
		Assert.Contains("Google Analytics: screen WatchedUnityAds", watched);
		Assert.Equal("0 %", Text("DamagePercent"));
		Assert.Equal("30", Text("CheckpointTimer"));
		Assert.False(Find("WatchToResumeBtn").activeSelf);
		Assert.True(Find("GameEndPannel").activeSelf);
		Run("1.5");
		Assert.False(Find("GameEndPannel").activeSelf);
		Run("Hurdles");
		Assert.Equal("25 %", Text("DamagePercent"));
		// With 0.5 s left, the timer runs out within the next 30 frames, so time-up is expected
		// and a watched ad must clear it.
		PlayerManagerCamel.instance.checkPointTimer = 0.5f;
		Run("1");
		Assert.True(Find("TimeUpUI").activeSelf);
		Run("WatchToResume");
		Assert.False(Find("TimeUpUI").activeSelf);
	}

	[Fact]
	public void NoAdsOnlyWhenTheStoreAnswersPaid()
	{
		Play();
		Assert.Contains("not paid", Run("BuyNoAds"));
		Assert.Contains("not owned", Run("RestoreAds"));
		Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
		// The flag is static, so the finally resets it for later tests.
		AppStore.AnswersPaid = true;
		try
		{
			Assert.Contains("AdMob: banner hidden", Run("BuyNoAds"));
			Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
			Assert.DoesNotContain("AdMob", Run("Retry"));
			Assert.False(Find("AdsButton").activeSelf);
			// Cleared by hand so that only RestoreAds' paid answer can set it back to 1.
			PlayerPrefs.SetInt("Ads", 0);
			Run("RestoreAds");
			Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		}
		finally
		{
			AppStore.AnswersPaid = false;
		}
	}

	[Fact]
	public void LeaderboardAndAchievementScreensOpenForTheSignedInPlayer()
	{
		// The stub's Authenticate always succeeds, and GoogleLeaderboardd's Start runs in Play's
		// first frame, so the sign-in line is in Play's output.
		string shown = Play() + Run("ShowLeaderboard", "showAchievementUI");
		Assert.Contains("Signed in: True", shown);
		Assert.Contains("Leaderboard screen opens", shown);
		Assert.Contains("Achievements screen opens", shown);
	}

	[Fact]
	public void SharingPostsTheDistanceAndLinksOpen()
	{
		Play();
		string shared = Run("5", "OnTwitterButtonClicked", "OnFacebookButtonClicked", "TwitterShare", "FaceBookShare", "FBShare");
		Assert.Contains("Browser opens http://twitter.com/", shared);
		Assert.Contains("Browser opens http://www.facebook.com/", shared);
		Assert.Contains("Twitter: login screen opens", shared);
		Assert.Equal(2, Count(shared, "I just travelled " + PlayerManagerCamel.instance.DistanceToInteger + " KM"));
	}

	[Fact]
	public void FacebookAndAnalyticsStartWithTheScene()
	{
		string started = Play();
		Assert.Contains("Facebook: SDK initialised", started);
		Assert.Contains("Google Analytics: screen GameStarted", started);
		Assert.Contains("Facebook: login asks for public_profile, email, user_friends", started);
	}

	[Fact]
	public void AdsAreRequestedAtStartUnlessBought()
	{
		string started = Play();
		Assert.Contains("AdMob: banner BANNER_AD_UNIT_ID requested", started);
		Assert.Contains("AdMob: banner shown", started);
		Assert.Contains("AdMob: interstitial INTERSTITIAL_AD_UNIT_ID requested", started);
		// Chartboost's stub caches at once into static sets that Play never clears, so both are
		// expected to be true here.
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default) && Chartboost.hasRewardedVideo(CBLocation.Default));
		started = Play(ads: 1);
		Assert.DoesNotContain("AdMob", started);
		Assert.DoesNotContain("Chartboost", started);
	}
}
