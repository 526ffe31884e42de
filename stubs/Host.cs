// Stand-in for the Unity engine, not Unity itself: its statics, and the host calls with which a program plays
// the scripts (build settings, scene building, frames, box-collider physics, keys, quit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// build settings: a scene's name at its index, and what builds its objects
		public static string[] Scenes = new string[0];
		public static Action<int> BuildScene;
		public static bool QuitAsked { get; internal set; }
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static int next = -1;
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// the active objects of the loaded scene
		public static IEnumerable<GameObject> Objects { get { return scene.Where (g => g.activeInHierarchy); } }

		// a new run of the game at that build index: time, saved prefs and keys start afresh
		public static void Start (int level)
		{
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			PlayerPrefs.saved.Clear ();
			pressed.Clear ();
			QuitAsked = false;
			Load (level);
		}

		static void Load (int level)
		{
			scene.Clear ();
			touching.Clear ();
			Application.loadedLevel = level;
			BuildScene (level);
		}

		// a prefab and its children stay out of the scene
		public static void KeepOut (GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree ()) {
				scene.Remove (g);
			}
		}

		// the key is down in the next frame
		public static void Press (KeyCode key)
		{
			pressed.Add (key);
		}

		// runs a frame of that many seconds; true when it ends by loading a level
		public static bool Frame (float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			down = pressed;
			pressed = new HashSet<KeyCode> ();
			for (bool woke = true; woke;) {
				woke = false;
				foreach (MonoBehaviour b in Behaviours (b => !b.awoken)) {
					b.awoken = woke = true;
					Call (b, "Awake", null);
				}
				foreach (MonoBehaviour b in Behaviours (b => b.awoken && !b.started && b.enabled)) {
					b.started = woke = true;
					Call (b, "Start", null);
				}
			}
			Physics ();
			foreach (string message in new[] { "Update", "LateUpdate" }) {
				foreach (MonoBehaviour b in Behaviours (b => b.enabled)) {
					Call (b, message, null);
				}
			}
			foreach (GameObject g in scene.Where (g => g.Gone || next >= 0).ToList ()) {
				if (g.activeInHierarchy) {
					Send (g, "OnDisable", null);
				}
				g.destroyed = true;
				scene.Remove (g);
			}
			int level = next;
			next = -1;
			if (level >= 0) {
				Load (level);
			}
			return level >= 0;
		}

		// those of the active objects, each while its object stays active
		static IEnumerable<MonoBehaviour> Behaviours (Func<MonoBehaviour, bool> when)
		{
			return Objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ().Where (b => b.gameObject.activeInHierarchy && when (b));
		}

		// each pair of overlapping colliders: trigger enter and stay, or a collision's first touch, both sides
		static void Physics ()
		{
			// Overlapping bounds count as touching with no Rigidbody needed, and only enter and
			// trigger-stay messages are sent; Unity needs a Rigidbody on one side and also sends
			// OnTriggerExit, OnCollisionStay and OnCollisionExit.
			List<Collider> all = Objects.SelectMany (g => g.components.OfType<Collider> ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++) {
				foreach (Collider b in all.Skip (i + 1).Where (b => b.bounds.Intersects (all [i].bounds))) {
					Collider a = all [i];
					bool first = !touching.Contains ((a, b));
					now.Add ((a, b));
					if (a.isTrigger || b.isTrigger) {
						if (first) {
							Both ("OnTriggerEnter", a, b);
						}
						Both ("OnTriggerStay", a, b);
					} else if (first) {
						Both ("OnCollisionEnter", a, b);
					}
				}
			}
			touching = now;
		}

		static void Both (string message, Collider a, Collider b)
		{
			bool collision = message == "OnCollisionEnter";
			Send (a.gameObject, message, collision ? new Collision { gameObject = b.gameObject } : (object)b);
			Send (b.gameObject, message, collision ? new Collision { gameObject = a.gameObject } : (object)a);
		}

		// the message to every MonoBehaviour of the object that has it, private ones too; OnDisable only to the awoken
		internal static bool Send (GameObject g, string message, object arg)
		{
			bool found = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				if (message != "OnDisable" || b.awoken) {
					found |= Call (b, message, arg);
				}
			}
			return found;
		}

		static bool Call (MonoBehaviour b, string message, object arg)
		{
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null) {
					m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg });
				}
			} catch (TargetInvocationException e) {
				// as in Unity, a script's exception goes to the log and the frame goes on
				Debug.Log (e.InnerException);
			}
			return m != null;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// loaded at the frame's end
		public static void LoadLevel (int index)
		{
			Host.next = index;
		}

		public static void LoadLevel (string name)
		{
			// A name not in Scenes gives -1, so nothing loads and nothing is logged; Unity logs an
			// error.
			Host.next = Array.IndexOf (Host.Scenes, name);
		}

		public static void OpenURL (string url)
		{
			// Prints the URL where Unity would open it.
			Console.WriteLine (url);
		}

		public static void Quit ()
		{
			Host.QuitAsked = true;
		}
	}

	// kept in memory
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static void SetInt (string key, int value)
		{
			saved [key] = value;
		}

		public static int GetInt (string key)
		{
			return saved.TryGetValue (key, out object value) && value is int ? (int)value : 0;
		}

		public static void SetString (string key, string value)
		{
			saved [key] = value;
		}

		public static string GetString (string key)
		{
			return saved.TryGetValue (key, out object value) ? value as string ?? "" : "";
		}

		public static bool HasKey (string key)
		{
			return saved.ContainsKey (key);
		}

		public static void DeleteKey (string key)
		{
			saved.Remove (key);
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Host.down.Contains (key);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		// the maximum excluded
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	// the player's log: standard error
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}
}
