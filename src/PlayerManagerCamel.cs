/*
 * Runs one play session from the player object: a start countdown, per-frame distance, score and
 * checkpoint-timer updates, pickups and hazards from trigger collisions, and the game-over
 * sequence with saved stats and ads. Awake publishes the component through the static instance.
 * Start loads saved sound, high score and coin settings and prepares ads. Update then runs every
 * frame and only scores once StartGame is set by the delayed StartGamePlay call. OnTriggerEnter2D
 * changes damagedPercent, coinsCounter and checkPointTimer, which Update reads to redraw labels
 * and to call GameOver once damage reaches 4 or the timer runs out.
 */
using System;
using System.Collections;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerManagerCamel : MonoBehaviour
{
	public UILabel Score;

	public UILabel Distance;

	public UILabel Coins;

	public UILabel CoinsRetry;

	public UILabel YourScore;

	public UILabel HighScore;

	public UILabel CountdownLabel;

	public UILabel DistanceCoveredSpeedMeterLabel;

	public UILabel damagePercentLabel;

	public GameObject gameEndPanel;

	public UISprite CoinSprite;

	public UISprite SpeedometerSprite;

	/// <summary>
	/// Hit count from 0 to 4; each step is shown as 25 %, and reaching 4 ends the run in Update.
	/// </summary>
	private int damagedPercent = 0;

	private int highScore;

	private int coinsCounter;

	private float startTime;

	private float ellapsedTime;

	public static PlayerManagerCamel instance = null;

	public AudioClip DamageSound;

	public AudioClip PowerUpSound;

	public AudioClip JumpSound;

	public AudioClip CoinSound;

	private float playerScore;

	private float distance;

	private float time;

	public GameObject WatchToResumeBtn;

	public GameObject DeathEffect;

	public GameObject HurtEffect;

	public GameObject HeartEffect;

	private GameObject SpawnedEffect;

	/// <summary>
	/// One-shot guard so the death effect spawns once, even though Update keeps calling GameOver
	/// every frame after the run ends.
	/// </summary>
	private bool PlayDeathAnimOnDeath = true;

	private bool isPowerUpEnabled;

	/// <summary>
	/// One-shot guard for scheduling the end panel and interstitial; ResetDamagePercent re-arms it
	/// together with the death effect.
	/// </summary>
	private bool ShowAddOnGameOver = true;

	/// <summary>
	/// Update lowers this at twice real time, so 30 lasts about 15 real seconds; each lap adds 20
	/// and each TimeBonus pickup adds 5.
	/// </summary>
	public float checkPointTimer = 30f;

	private int distanceTarget = 20;

	/// <summary>
	/// Distance left in the current lap; it falls at the same rate of 2 per second that distance
	/// and score rise.
	/// </summary>
	private float remainingDistance = 20f;

	public int DistanceToInteger;

	public GameObject StartGameCountDownLabelObj;

	public UILabel StartGameCountDownLabel;

	private float StartGameCountDown = 3f;

	private bool StartGame;

	private float speed;

	public GameObject TimeAddedUI;

	public UILabel TimeAddedUICheckpoint;

	public GameObject timeUpUI;

	public GameObject percentageDamageUI;

	public GameObject timeLeftUI;

	private AudioSource audio;

	/// <summary>
	/// Set after the final distance is posted, so the leaderboard call is not repeated on every
	/// frame after game over.
	/// </summary>
	public bool sFlag;

	/// <summary>
	/// Alternates between achievement thresholds: it must be false to grant 100, 300 and 500, and
	/// true to grant 200 and 400.
	/// </summary>
	public bool aFlag;

	private int lapNo;

	private void Awake()
	{
		// Assigned in Awake so other scripts can reach the instance from their own Start.
		PlayerManagerCamel.instance = this;
	}

	private void Start()
	{
		this.audio = base.GetComponent<AudioSource>();
		// A saved value of 0 mutes this object's audio source and 1 unmutes it; any other value
		// leaves the inspector setting.
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			this.audio.mute = true;
		}
		else if (PlayerPrefs.GetInt("Sound", 0) == 1)
		{
			this.audio.mute = false;
		}
		this.highScore = PlayerPrefs.GetInt("HighScore", 0);
		this.coinsCounter = PlayerPrefs.GetInt("TotalCoins");
		this.HighScore.text = this.highScore.ToString() + " KM";
		// A saved "Ads" value of 1 skips every ad request and the banner.
		if (PlayerPrefs.GetInt("Ads", 0) != 1)
		{
			AdsControllerScript.RequestBanner();
			AdsControllerScript.RequestInterstitial();
			if (!Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
			if (!Chartboost.hasRewardedVideo(CBLocation.Default))
			{
				Chartboost.cacheRewardedVideo(CBLocation.Default);
			}
		}
		if (PlayerPrefs.GetInt("Ads", 0) != 1)
		{
			AdsControllerScript.showBanner();
		}
		this.ShowAddOnGameOver = true;
		// Motion starts from zero and Update ramps it up, including during the countdown.
		Constants.game_speed = 0f;
		this.distanceTarget = 20;
	}

	/// <summary>
	/// Restores the one-shot death effect and game-over ad, hides the time-up UI, stops the player
	/// and moves it back to the origin.
	/// </summary>
	public void ResetDamagePercent()
	{
		this.damagedPercent = 0;
		this.PlayDeathAnimOnDeath = true;
		Constants.game_speed = 0f;
		this.ShowAddOnGameOver = true;
		this.DisableTimeUpUI();
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	private void Update()
	{
		if (!this.StartGame)
		{
			// The "0" format rounds, so 2.6 shows "3"; below 1 the label keeps its last digit
			// until "GO" appears at zero, and StartGamePlay then runs half a second later.
			this.StartGameCountDown -= Time.deltaTime;
			if (this.StartGameCountDown >= 1f)
			{
				this.StartGameCountDownLabel.text = this.StartGameCountDown.ToString("0");
			}
			if (this.StartGameCountDown <= 0f)
			{
				this.StartGameCountDownLabel.text = "GO";
				base.Invoke("StartGamePlay", 0.5f);
			}
		}
		// Adds 0.5 per second, so reaching 4 from rest takes about 8 seconds; speed keeps the
		// value from the last ramp step and stops tracking once game_speed reaches 4.
		if (Constants.game_speed < 4f)
		{
			Constants.game_speed += 0.5f * Time.deltaTime;
			this.speed = Constants.game_speed;
		}
		// Once either end condition holds, this branch runs on every later frame, so GameOver
		// relies on its own one-shot guards; the time-up panel appears only for the timer case.
		if (this.damagedPercent >= 4 || this.checkPointTimer <= 0f)
		{
			if (this.checkPointTimer <= 0f)
			{
				this.timeUpUI.SetActive(true);
			}
			this.damagePercentLabel.text = "100 %";
			this.GameOver();
			if (!this.sFlag)
			{
				GoogleLeaderboardd._instance.postMyHighScore(this.DistanceToInteger);
				this.sFlag = true;
			}
		}
		else if (this.StartGame)
		{
			// Every counter moves at 2 per second; for example, 10 seconds of play adds 20 to
			// score and distance and takes 20 off remainingDistance and the timer.
			this.playerScore += Time.deltaTime * 2f;
			this.distance += Time.deltaTime * 2f;
			this.remainingDistance -= Time.deltaTime * 2f;
			this.YourScore.text = ((int)this.playerScore).ToString() + "KM";
			this.Score.text = ((int)this.playerScore).ToString() + "KM";
			this.Distance.text = ((int)this.remainingDistance).ToString() + " KM";
			this.DistanceCoveredSpeedMeterLabel.text = ((int)this.distance).ToString();
			this.DistanceToInteger = (int)this.distance;
			this.Coins.text = this.coinsCounter.ToString();
			this.checkPointTimer -= Time.deltaTime * 2f;
			this.CountdownLabel.text = this.checkPointTimer.ToString("0");
			// The trigger is set again every frame: StartScale at 8 or less, and StopScale
			// otherwise.
			if (this.checkPointTimer <= 8f)
			{
				this.timeLeftUI.GetComponent<Animator>().SetTrigger("StartScale");
			}
			else
			{
				this.timeLeftUI.GetComponent<Animator>().SetTrigger("StopScale");
			}
			// When a lap completes, distanceTarget is set to 20 and then incremented, so every
			// later lap is 21 long, and the timer gains 20.
			if (this.remainingDistance <= 0f)
			{
				this.lapNo++;
				this.TimeAddedUI.SetActive(true);
				this.TimeAddedUICheckpoint.text = "Lap " + lapNo + " Completed";
				base.Invoke("DisableTimeAddedUI", 2f);
				this.distanceTarget = 20;
				this.distanceTarget++;
				this.remainingDistance = this.distanceTarget;
				this.checkPointTimer += 20f;
				this.timeLeftUI.GetComponent<Animator>().SetTrigger("ScaleUI");
			}
		}
		// Constants.isNeedLives lets other code know that any damage is currently held.
		if (this.damagedPercent > 0)
		{
			Constants.isNeedLives = true;
		}
		// Damage values 0 to 3 map to the label here; the value 4 is labelled "100 %" in the
		// game-over branch above.
		if (this.damagedPercent == 0)
		{
			Constants.isNeedLives = false;
			this.damagePercentLabel.text = "0 %";
		}
		else if (this.damagedPercent == 1)
		{
			this.damagePercentLabel.text = "25 %";
		}
		else if (this.damagedPercent == 2)
		{
			this.damagePercentLabel.text = "50 %";
		}
		else if (this.damagedPercent == 3)
		{
			this.damagePercentLabel.text = "75 %";
		}
		// Speed bands choose the sprite; a speed exactly on a band edge, or between 3 and 3.5,
		// matches no band and keeps the previous sprite.
		if (this.speed > 0f && this.speed < 0.5f)
		{
			this.SpeedometerSprite.spriteName = "speedometer 1";
		}
		if (this.speed > 0.5f && this.speed < 1f)
		{
			this.SpeedometerSprite.spriteName = "speedometer_2";
		}
		if (this.speed > 1f && this.speed < 3f)
		{
			this.SpeedometerSprite.spriteName = "speedometer_3";
		}
		if (this.speed > 3.5f && this.speed < 3.6f)
		{
			this.SpeedometerSprite.spriteName = "speedometer_4";
		}
		if (this.speed > 3.6f && this.speed < 3.8f)
		{
			this.SpeedometerSprite.spriteName = "speedometer_5";
		}
		if (this.speed > 3.8f && this.speed < 4f)
		{
			this.SpeedometerSprite.spriteName = "speedometer_6";
		}
		// Each achievement has a window of 5 units past its hundred. For example, at 102 the flag
		// is false, so 100 is granted and the flag turns true, which lets the 200 branch match at
		// 202; the flip also stops a repeat grant inside a window.
		if (this.DistanceToInteger > 100 && this.DistanceToInteger < 105 && !this.aFlag)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("100 wali achievment");
			this.aFlag = true;
		}
		else if (this.DistanceToInteger > 200 && this.aFlag && this.DistanceToInteger < 205)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_200");
			Debug.Log("200 wali achievment");
			this.aFlag = false;
		}
		else if (this.DistanceToInteger > 300 && !this.aFlag && this.DistanceToInteger < 305)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_300");
			Debug.Log("300 wali achievment");
			this.aFlag = true;
		}
		else if (this.DistanceToInteger > 400 && this.aFlag && this.DistanceToInteger < 405)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_400");
			Debug.Log("400 wali achievment");
			this.aFlag = false;
		}
		else if (this.DistanceToInteger > 500 && !this.aFlag && this.DistanceToInteger < 505)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_500");
			Debug.Log("500 wali achievment");
			this.aFlag = true;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Hurdles are ignored while a power-up is active. A hit raises damage, capped at 4, and
		// drops speed to 2.5, from which Update ramps it back up.
		if (other.gameObject.tag == "Hurdles" && !this.isPowerUpEnabled)
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.DamageSound);
			this.SpawnedEffect = UnityEngine.Object.Instantiate(this.HurtEffect, new Vector3(base.transform.position.x, base.transform.position.y + 1f, 0f), Quaternion.identity) as GameObject;
			this.SpawnedEffect.transform.parent = base.transform;
			Handheld.Vibrate();
			if (this.damagedPercent < 4)
			{
				this.damagedPercent++;
			}
			Constants.game_speed = 2.5f;
			this.percentageDamageUI.GetComponent<Animator>().SetTrigger("ScaleUI");
		}
		if (other.gameObject.tag == "Heart")
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.PowerUpSound);
			this.SpawnedEffect = UnityEngine.Object.Instantiate(this.HeartEffect, new Vector3(base.transform.position.x, base.transform.position.y + 1f, 0f), Quaternion.identity) as GameObject;
			this.SpawnedEffect.transform.parent = base.transform;
			// Heart pickups remove one hit, never going below zero.
			if (this.damagedPercent != 0)
			{
				this.damagedPercent--;
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "Coin")
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.CoinSound);
			this.coinsCounter++;
			UnityEngine.Object.Destroy(other.gameObject);
		}
		// Child 0 is shown while the power-up holds. A new pickup cancels any pending timeout,
		// stops all running coroutines including a blink in progress, and restarts the 10-second
		// timer.
		if (other.gameObject.tag == "PowerUp")
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.PowerUpSound);
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			this.isPowerUpEnabled = true;
			UnityEngine.Object.Destroy(other.gameObject);
			base.CancelInvoke("PowerUpTimeUp");
			base.StopAllCoroutines();
			base.Invoke("PowerUpTimeUp", 10f);
		}
		if (other.gameObject.tag == "CoinsBonus")
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.CoinSound);
			// A coin bonus adds 50 to the total in one pickup.
			this.coinsCounter += 50;
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "TimeBonus")
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.PowerUpSound);
			this.checkPointTimer += 5f;
			this.timeLeftUI.GetComponent<Animator>().SetTrigger("ScaleUI");
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// After the 10 seconds run out, child 0 blinks five times at 0.2 s on and 0.2 s off, about 2
	/// seconds in all, before the power-up ends.
	/// </summary>
	private void PowerUpTimeUp()
	{
		base.StopCoroutine("TimeUpBlink");
		base.StartCoroutine(TimeUpBlink(5, 0.2f, 0.2f));
	}

	/// <summary>
	/// isPowerUpEnabled stays true through the whole blink, so hurdles remain harmless until the
	/// loop finishes.
	/// </summary>
	private IEnumerator TimeUpBlink(int nTimes, float timeOn, float timeOff)
	{
		while (nTimes > 0)
		{
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			yield return new WaitForSeconds(timeOn);
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			yield return new WaitForSeconds(timeOff);
			nTimes--;
		}
		base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		this.isPowerUpEnabled = false;
	}

	private void GameOver()
	{
		// Kinematic physics and a disabled collider stop movement and any further trigger hits
		// once the run is over.
		base.gameObject.transform.GetChild(1).gameObject.SetActive(false);
		this.PlayDeathAnimEffect();
		base.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		base.gameObject.GetComponent<Collider2D>().enabled = false;
		// The high score is saved only when beaten and the coin total only when larger. Distance
		// is rounded while YourScore is truncated, so 12.6 is stored as 13 and 12.
		if (this.playerScore > this.highScore)
		{
			this.HighScore.text = ((int)this.playerScore).ToString();
			PlayerPrefs.SetInt("HighScore", (int)this.playerScore);
		}
		if (this.coinsCounter > PlayerPrefs.GetInt("TotalCoins"))
		{
			PlayerPrefs.SetInt("TotalCoins", this.coinsCounter);
		}
		PlayerPrefs.SetInt("Distance", Mathf.RoundToInt(this.distance));
		PlayerPrefs.SetInt("YourScore", (int)this.playerScore);
		this.CoinsRetry.text = this.coinsCounter.ToString();
		GameEndManager.CanGoBack = true;
		// The resume button is offered only when the ad helper reports ready.
		if (UnityAdsHelper.IsReady())
		{
			this.WatchToResumeBtn.SetActive(true);
		}
		if (this.ShowAddOnGameOver)
		{
			this.ShowAddOnGameOver = false;
			// The end panel is delayed 1.5 seconds, and the guard keeps it from being scheduled
			// again on later frames.
			base.Invoke("ActivateGameEndPannel", 1.5f);
		}
	}

	private void PlayDeathAnimEffect()
	{
		if (this.PlayDeathAnimOnDeath)
		{
			this.SpawnedEffect = UnityEngine.Object.Instantiate(this.DeathEffect, new Vector3(base.transform.position.x, base.transform.position.y + 1f, 0f), Quaternion.identity) as GameObject;
			this.SpawnedEffect.transform.parent = base.transform;
			this.PlayDeathAnimOnDeath = false;
		}
	}

	private void ActivateGameEndPannel()
	{
		// Prefers a cached Chartboost interstitial and otherwise uses a loaded AdMob one,
		// re-caching Chartboost for next time. The end panel opens either way.
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
			Debug.Log("CHARTBOOST available: Chartboost Interstitial Showed");
		}
		else if (AdsControllerScript.interstitial.IsLoaded())
		{
			AdsControllerScript.interstitial.Show();
			Chartboost.cacheInterstitial(CBLocation.Default);
			Debug.Log("Admob interstitial showed");
		}
		this.gameEndPanel.SetActive(true);
	}

	private void StartGamePlay()
	{
		// Ends the countdown branch of Update, and Constants.GameStarted tells other code that
		// play has begun.
		this.StartGame = true;
		this.StartGameCountDownLabelObj.SetActive(false);
		Constants.GameStarted = true;
	}

	private void unlockAchievements()
	{
		// Uses the same alternating-flag scheme as Update, but with no upper window, and only
		// while time is unpaused (timeScale 1).
		if (this.DistanceToInteger > 100 && !this.aFlag && Time.timeScale == 1f)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("100 wali achievment");
			this.aFlag = true;
		}
		else if (this.DistanceToInteger > 200 && this.aFlag && Time.timeScale == 1f)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("200 wali achievment");
			this.aFlag = false;
		}
		else if (this.DistanceToInteger > 300 && !this.aFlag && Time.timeScale == 1f)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("300 wali achievment");
			this.aFlag = true;
		}
		else if (this.DistanceToInteger > 400 && this.aFlag && Time.timeScale == 1f)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("400 wali achievment");
			this.aFlag = false;
		}
		else if (this.DistanceToInteger > 500 && !this.aFlag && Time.timeScale == 1f)
		{
			GoogleLeaderboardd._instance.UnlockScoreAchievement("ACHIEVEMENT_ID_100");
			Debug.Log("500 wali achievment");
			this.aFlag = true;
		}
	}

	private void DisableTimeAddedUI()
	{
		// Reached by name through Invoke two seconds after a lap completes, so the method name
		// must match that string.
		this.TimeAddedUI.SetActive(false);
	}

	private void DisableTimeUpUI()
	{
		// Called from ResetDamagePercent to clear the time-up panel before a new run.
		this.timeUpUI.SetActive(false);
	}
}
