// Stand-in for the Unity engine (UnityEngine), only as this game's scripts use it, and Engine, the
// player's part: it holds the scene, runs frames and knows the scenes the start registered. Nothing
// is drawn or heard; physics is gravity and circle triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		/// <summary>
		/// Prints only x and y, to two decimals; Unity's Vector3 also prints z.
		/// </summary>
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public enum KeyCode { Escape }

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			((GameObject)original).Clone(original.name + "(Clone)", position);

		/// <summary>
		/// Takes only GameObjects, and the removal at frame end sends no OnDisable or OnDestroy,
		/// both of which Unity sends.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) Engine.Wake(component);
			return component;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Only this object's own components get OnEnable or OnDisable and lose their
			// coroutines; Unity also does this for every child whose active state in the hierarchy
			// changes.
			foreach (Component component in components.ToArray())
			{
				if (value) Engine.Wake(component);
				else
				{
					Engine.Call(component, "OnDisable");
					Engine.coroutines.RemoveAll(c => c.owner == component);
				}
			}
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray()) Engine.Call(component, methodName);
		}

		/// <summary>
		/// A tag that nobody defined gives null in this stub, unlike Unity, which throws for a tag
		/// not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		internal GameObject Clone(string cloneName, Vector3 position)
		{
			GameObject copy = new GameObject(cloneName) { tag = tag, active = false };
			copy.transform.position = position;
			foreach (Component component in components)
			{
				// Components are copied along with their awake and started flags, so a clone of an
				// awake original gets no Awake or Start, which Unity sends to each new clone once
				// it is active.
				Component c = component.Copy();
				c.gameObject = copy;
				copy.components.Add(c);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(child.gameObject.name, position + child.localPosition).transform.parent = copy.transform;
			copy.SetActive(active);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		// Like Unity, a new parent keeps the world position.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform GetChild(int index) => children[index];

		public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });

		public void CancelInvoke() => Engine.invokes.RemoveAll(t => t.owner == this);

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);

		// Runs to the first yield at once, as Unity does.
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timer { owner = this, routine = routine });

		public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(t => t.routine == routine);

		// As in Unity, a name stops only what was started by that name; nothing here is.
		public void StopCoroutine(string methodName) { }

		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(t => t.owner == this);
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public bool isKinematic;
		float velocity;

		internal void Step(float deltaTime)
		{
			if (isKinematic) { velocity = 0f; return; }
			velocity -= 9.81f * gravityScale * deltaTime;
			transform.localPosition += new Vector3(0f, velocity * deltaTime, 0f);
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute) Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class Animator : Component
	{
		// Animations are not drawn here.
		public void SetTrigger(string name) { }
	}

	public static class Time
	{
		public static float deltaTime;
		/// <summary>
		/// Engine.Frame never reads this, so it slows nothing; in Unity it scales deltaTime, Invoke
		/// and WaitForSeconds.
		/// </summary>
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and lost when the process ends; Unity saves PlayerPrefs on the
		/// device.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.TryGetValue(name, out Action load))
			{
				Console.WriteLine("LoadLevel \"" + name + "\": this build has no such scene");
				return;
			}
			Engine.scene.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			load();
		}

		public static void OpenURL(string url) => Console.WriteLine("Browser opens " + url);
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("(the phone vibrates)");
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Leaderboard " + board + ": score " + score);
			callback?.Invoke(localUser.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Achievement " + achievementID + ": " + progress + " %");
			callback?.Invoke(localUser.authenticated);
		}

		public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard screen opens");

		public static void ShowAchievementsUI() => Console.WriteLine("Achievements screen opens");
	}

	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds here, and at once; Unity's Social API may fail or answer
			// later.
			authenticated = true;
			callback(true);
		}
	}

	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// The key pressed in the next frame.
		public static KeyCode? key;
		internal static double time;
		internal static List<Timer> invokes = new List<Timer>(), coroutines = new List<Timer>();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float rate;
		}

		// One frame: Starts, physics and triggers, Updates, due Invokes, due coroutines, then Destroys.
		public static void Frame(float deltaTime)
		{
			time += deltaTime;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started) { b.started = true; Call(b, "Start"); }
			}
			GameObject[] live = scene.Where(o => o.activeInHierarchy).ToArray();
			foreach (GameObject o in live) o.GetComponent<Rigidbody2D>()?.Step(deltaTime);
			Collider2D[] colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					// Any two enabled colliders that overlap trigger here, and leaving sends
					// nothing; Unity also needs a Rigidbody2D and a trigger collider, and it sends
					// OnTriggerExit2D.
					if (d.x * d.x + d.y * d.y >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (Component c in a.gameObject.components.ToArray()) Call(c, "OnTriggerEnter2D", b);
					foreach (Component c in b.gameObject.components.ToArray()) Call(c, "OnTriggerEnter2D", a);
				}
			}
			touching = now;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			foreach (Timer t in invokes.OrderBy(t => t.due).ToArray())
			{
				if (t.due > time + 1e-4 || !invokes.Contains(t) || !t.owner.gameObject.activeInHierarchy) continue;
				if (t.rate > 0f) t.due += t.rate;
				else invokes.Remove(t);
				Call(t.owner, t.method);
			}
			foreach (Timer t in coroutines.ToArray())
			{
				if (t.due <= time + 1e-4 && coroutines.Remove(t)) Step(t);
			}
			foreach (GameObject o in destroyed) Remove(o);
			destroyed.Clear();
			key = null;
		}

		static MonoBehaviour[] Behaviours() => scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Remove(GameObject o)
		{
			scene.Remove(o);
			invokes.RemoveAll(t => t.owner.gameObject == o);
			coroutines.RemoveAll(t => t.owner.gameObject == o);
			foreach (Transform child in o.transform.children) Remove(child.gameObject);
		}

		internal static void Step(Timer t)
		{
			if (!t.routine.MoveNext()) return;
			t.due = time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0.001);
			coroutines.Add(t);
		}

		internal static void Wake(Component c)
		{
			if (!c.awake) { c.awake = true; Call(c, "Awake"); }
			Call(c, "OnEnable");
		}

		// Calls a script's method by name, as Unity calls its messages.
		internal static void Call(Component c, string method, params object[] args) =>
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}
