// The start: does the Unity player's part. It builds the "Game Play" scene from the project's
// classes, then takes a player's commands, one a line, on standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;

/// <summary>
/// Start builds the scene and runs one frame, Command acts on a line and runs frames, and Report
/// prints the result; the tests call Start and Command without Report.
/// </summary>
public static class Program
{
	/// <summary>
	/// A wait of 1 second runs 30 frames.
	/// </summary>
	const float FrameLength = 1f / 30f;

	/// <summary>
	/// Each name becomes the dropped object's name and its tag; the pooled enemies also carry the
	/// Hurdles tag.
	/// </summary>
	static readonly string[] Pickups = { "Hurdles", "Heart", "Coin", "PowerUp", "CoinsBonus", "TimeBonus" };

	// Where each object was at the last report, so that only what moved is printed.
	static Dictionary<GameObject, Vector3> reported = new Dictionary<GameObject, Vector3>();

	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Command(line.Trim());
			Report();
		}
	}

	/// <summary>
	/// Registered before LoadLevel, which looks scenes up by name; a second Start builds a fresh
	/// scene, but static fields and PlayerPrefs keep their values.
	/// </summary>
	public static void Start()
	{
		Engine.scenes["Game Play"] = BuildGamePlay;
		Application.LoadLevel("Game Play");
		// The first frame runs before a player can touch anything.
		Engine.Frame(FrameLength);
	}

	public static void Command(string line)
	{
		// A number is a wait: 3.1 s gives RoundToInt(93.0) = 93 frames, 0.01 gives none, as does a
		// negative number; waits return before the frame below.
		if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (int i = Mathf.RoundToInt(seconds / FrameLength); i > 0; i--) Engine.Frame(FrameLength);
			return;
		}
		// Frame clears the key when it ends, so it counts as pressed only in the frame run below.
		if (line == "Escape") Engine.key = KeyCode.Escape;
		else if (Pickups.Contains(line))
		{
			// Both colliders have radius 0.5, so at distance 0 the next frame sends
			// OnTriggerEnter2D to both, provided the player's collider is enabled.
			GameObject pickup = new GameObject(line) { tag = line };
			pickup.AddComponent<Collider2D>();
			pickup.transform.position = PlayerManagerCamel.instance.transform.position;
			// Gone at the end of the frame, as it has reached the player by then.
			UnityEngine.Object.Destroy(pickup);
		}
		else
		{
			// Other lines name a public instance method declared on one of these two classes
			// itself, matched with exact case; the first class that has it wins.
			MonoBehaviour[] buttons = { GameEndManager.instance, FacebookSharing.instance };
			MonoBehaviour target = buttons.FirstOrDefault(b => b.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
			if (target == null)
			{
				Console.WriteLine("Unknown command: " + line);
				return;
			}
			// Called with no arguments, so only parameterless methods work as commands.
			target.GetType().GetMethod(line).Invoke(target, null);
		}
		Engine.Frame(FrameLength);
	}

	// Every label and sprite, in brackets while hidden, then what appeared or moved.
	static void Report()
	{
		// Text of a label, else a UISprite name, else a SpriteRenderer's sprite name; objects with
		// none of these are left out here but can still count as moving.
		List<string> shown = new List<string>(), moved = new List<string>();
		foreach (GameObject o in Engine.scene)
		{
			string value = o.GetComponent<UILabel>()?.text ?? o.GetComponent<UISprite>()?.spriteName ?? o.GetComponent<SpriteRenderer>()?.sprite.name;
			// activeInHierarchy, so a label under a hidden panel is bracketed too.
			if (value != null) shown.Add(o.activeInHierarchy ? o.name + ": " + value : "(" + o.name + ": " + value + ")");
			Vector3 position = o.transform.position;
			// A new object counts as moved; positions are stored even while hidden, so an object
			// that moved while hidden isn't listed when it reappears.
			if (o.activeInHierarchy && (!reported.TryGetValue(o, out Vector3 last) || last != position)) moved.Add(o.name + " " + position);
			reported[o] = position;
		}
		Console.WriteLine(string.Join(" | ", shown));
		Console.WriteLine("Moving: " + string.Join(", ", moved));
	}

	/// <summary>
	/// AddComponent on an active object runs Awake and OnEnable at once and Start in the next
	/// frame, so fields set just after AddComponent reach Start but not Awake.
	/// </summary>
	static void BuildGamePlay()
	{
		// Prefabs sit under an inactive object, out of play until instantiated.
		GameObject prefabs = new GameObject("Prefabs");
		// A clone of a child here has no parent and takes the child's own active flag, so it comes
		// into play.
		prefabs.SetActive(false);

		GameObject spawner = new GameObject("PlayerSpawner");
		spawner.AddComponent<AudioSource>();
		spawner.AddComponent<CamelSpawner>();

		GameObject player = new GameObject("Player");
		player.AddComponent<AudioSource>();
		// This scene has no ground to stand on.
		player.AddComponent<Rigidbody2D>().gravityScale = 0f;
		player.AddComponent<Collider2D>();
		Child("Shield", player).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "shield" };
		// Child index follows creation order: Shield is 0 and PlayerCollider is 1, the one
		// CamelSpawner.ResumeGameplay turns back on.
		player.transform.GetChild(0).gameObject.SetActive(false);
		Child("PlayerCollider", player);
		// Added after the Rigidbody2D, the collider and both children, so they exist when its
		// Awake and OnEnable run.
		PlayerManagerCamel camel = player.AddComponent<PlayerManagerCamel>();
		camel.Score = Label("Score");
		camel.Distance = Label("Distance");
		camel.Coins = Label("Coins");
		camel.HighScore = Label("HighScore");
		camel.CountdownLabel = Label("CheckpointTimer");
		camel.DistanceCoveredSpeedMeterLabel = Label("SpeedMeterLabel");
		camel.damagePercentLabel = Label("DamagePercent");
		camel.SpeedometerSprite = Widget("Speedometer", "speedometer 1");
		camel.timeLeftUI = camel.CountdownLabel.gameObject;
		camel.timeLeftUI.AddComponent<Animator>();
		camel.percentageDamageUI = camel.damagePercentLabel.gameObject;
		camel.percentageDamageUI.AddComponent<Animator>();
		camel.StartGameCountDownLabel = Label("StartCountDown");
		camel.StartGameCountDownLabelObj = camel.StartGameCountDownLabel.gameObject;
		camel.TimeAddedUI = Widget("TimeAddedUI", "checkpoint").gameObject;
		camel.TimeAddedUICheckpoint = Label("LapCompleted", camel.TimeAddedUI);
		camel.TimeAddedUI.SetActive(false);
		camel.timeUpUI = Widget("TimeUpUI", "time_up").gameObject;
		camel.timeUpUI.SetActive(false);
		GameObject endPanel = camel.gameEndPanel = Widget("GameEndPannel", "end_panel").gameObject;
		camel.YourScore = Label("YourScore", endPanel);
		camel.CoinsRetry = Label("CoinsRetry", endPanel);
		camel.WatchToResumeBtn = Widget("WatchToResumeBtn", "watch_to_resume", endPanel).gameObject;
		camel.WatchToResumeBtn.SetActive(false);
		endPanel.SetActive(false);
		camel.DeathEffect = Child("DeathEffect", prefabs);
		camel.HurtEffect = Child("HurtEffect", prefabs);
		camel.HeartEffect = Child("HeartEffect", prefabs);
		camel.DamageSound = new AudioClip { name = "damage" };
		camel.PowerUpSound = new AudioClip { name = "power up" };
		camel.CoinSound = new AudioClip { name = "coin" };

		GameEndManager end = new GameObject("GameEndManager").AddComponent<GameEndManager>();
		end.PlayerSpawner = spawner;
		end.AdsButton = Widget("AdsButton", "no_ads").gameObject;
		end.SoundImage = Widget("SoundButton", "sound_bt");
		end.WatchToResumeBtn = camel.WatchToResumeBtn;
		end.GameEndPannel = endPanel;
		new GameObject("IAP") { tag = "IAP" }.AddComponent<IAPManager>();
		GameObject sharing = new GameObject("FacebookSharing");
		GoogleAnalyticsV4 analytics = sharing.AddComponent<GoogleAnalyticsV4>();
		sharing.AddComponent<FacebookSharing>().googleAnalytics = analytics;
		new GameObject("GoogleLeaderboard").AddComponent<GoogleLeaderboardd>();
		new GameObject("PoolManager").AddComponent<PoolManager>();

		EnemySpawnTimings enemies = new GameObject("EnemySpawner").AddComponent<EnemySpawnTimings>();
		enemies.Rockets = Enemies("Rocket", 5, prefabs);
		enemies.Robots = Enemies("Robot", 5, prefabs);
		enemies.Boss = Enemies("Boss", 2, prefabs);

		// The pooled enemies are wired while inactive, as their OnEnable needs their fields.
		GameObject palm = new GameObject("PalmTree");
		palm.SetActive(false);
		palm.transform.position = new Vector3(10f, -1f, 0f);
		palm.AddComponent<SpriteRenderer>();
		palm.AddComponent<EnemyPalmTree>().TreeSprite = new[] { new Sprite { name = "palm_tree_1" }, new Sprite { name = "palm_tree_2" } };
		palm.SetActive(true);
		GameObject villan = new GameObject("Villan");
		villan.transform.position = new Vector3(12f, 0f, 0f);
		villan.AddComponent<VillanMovement>();
		GameObject fire = new GameObject("FireEnemy");
		fire.SetActive(false);
		fire.transform.position = new Vector3(9f, 3f, 0f);
		EnemyFireMovementLinear fireMovement = fire.AddComponent<EnemyFireMovementLinear>();
		fireMovement.SunBullet = Child("SunBullet", fire);
		fireMovement.SunBullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
		// Set after the parent's position, so the bullet starts at (9, 3.39) in world space.
		fireMovement.SunBullet.transform.localPosition = new Vector3(0f, 0.39f, 0f);
		fireMovement.Fire = Child("Fire", fire);
		fire.SetActive(true);

		// This way the first report lists what moved, not every object as new.
		foreach (GameObject o in Engine.scene) reported[o] = o.transform.position;
	}

	/// <summary>
	/// A null parent leaves the child at the world origin; otherwise it starts exactly on its
	/// parent.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent?.transform;
		child.transform.localPosition = default;
		return child;
	}

	static UILabel Label(string name, GameObject parent = null) => Child(name, parent).AddComponent<UILabel>();

	static UISprite Widget(string name, string spriteName, GameObject parent = null)
	{
		UISprite widget = Child(name, parent).AddComponent<UISprite>();
		widget.spriteName = spriteName;
		return widget;
	}

	/// <summary>
	/// Enemies("Rocket", 5, prefabs) gives Rocket1 to Rocket5, all tagged Hurdles and held out of
	/// play under Prefabs.
	/// </summary>
	static GameObject[] Enemies(string name, int count, GameObject prefabs) => Enumerable.Range(1, count).Select(i =>
	{
		GameObject enemy = Child(name + i, prefabs);
		enemy.tag = "Hurdles";
		enemy.AddComponent<EnemyMovement>();
		enemy.AddComponent<Collider2D>();
		return enemy;
	}).ToArray();
}
