// Stand-in for the Unity engine: game objects, components, the frame loop, scene loading and a
// small box physics, with the members that src/ calls and what the host needs to play Unity's part.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Removes the object and its children at once, unlike Unity, which destroys at the end of
		/// the current frame and also accepts components.
		/// </summary>
		public static void Destroy (Object obj) { ((GameObject)obj).Remove (); }
		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).kept = true; }
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject> ();
		public string name, tag = "Untagged";
		public bool activeSelf = true, kept;
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component> ();

		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); all.Add (this); }

		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			// Turning an object off calls no OnDisable here, unlike Unity.
			if (value && activeInHierarchy) Engine.Enable (this);
		}

		internal void Remove ()
		{
			all.Remove (this);
			foreach (var mb in components.OfType<MonoBehaviour> ()) Engine.Call (mb, "OnDestroy");
			foreach (var child in transform.children) child.gameObject.Remove ();
		}

		// Unity names no order among objects with the same tag; this returns the newest.
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).LastOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return all.Where (g => g.tag == tag && g.activeInHierarchy).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public static void print (object message) { Console.WriteLine (message); }
	}

	/// <summary>
	/// A local position under its parent. Parents are never turned here, so rotation is kept as given.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		/// <summary>
		/// Keeps the local position, so the world position moves with the new parent, and leaves
		/// the old parent's child list as it was. Unity's SetParent keeps the world position and
		/// detaches the object from its old parent.
		/// </summary>
		public void SetParent (Transform p) { parent = p; p.children.Add (this); }
	}

	/// <summary>
	/// Plays Unity's part for the host: sends messages, runs frames and loads the scenes it builds.
	/// </summary>
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Call (MonoBehaviour mb, string message, params object[] args)
		{
			var key = (mb.GetType (), message);
			if (!methods.TryGetValue (key, out var m))
				methods [key] = m = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (mb, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public static void Send (GameObject g, string message, params object[] args)
		{
			foreach (var mb in g.components.OfType<MonoBehaviour> ().ToList ()) Call (mb, message, args);
		}

		internal static List<T> Active<T> () { return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToList (); }

		internal static void Enable (GameObject g)
		{
			if (!g.activeSelf) return;
			foreach (var mb in g.components.OfType<MonoBehaviour> ()) {
				if (!mb.awoken) { mb.awoken = true; Call (mb, "Awake"); }
				Call (mb, "OnEnable");
			}
			foreach (var child in g.transform.children.ToList ()) Enable (child.gameObject);
		}

		/// <summary>
		/// Calls the message on each active script, Start first where a script has not started;
		/// with no message only the Starts are called.
		/// </summary>
		static void Each (string message)
		{
			foreach (var mb in Active<MonoBehaviour> ()) {
				if (!mb.gameObject.activeInHierarchy || !GameObject.all.Contains (mb.gameObject)) continue;
				if (!mb.started) { mb.started = true; Call (mb, "Start"); }
				if (message != null) Call (mb, message);
			}
		}

		public static void Frame ()
		{
			// Each frame runs exactly one fixed step, and deltaTime is that step times timeScale,
			// so a paused frame has deltaTime 0. Unity may run several fixed steps per frame or
			// none, and its deltaTime is the real frame time.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			if (Time.timeScale > 0) { Each ("FixedUpdate"); Physics.Step (); }
			Each ("Update");
			Each ("LateUpdate");
			Each ("OnGUI");
			Input.keysUp.Clear ();
			if (Application.level != null) Load ();
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad and builds the requested scene.
		/// </summary>
		public static void Load ()
		{
			string name = Application.loadedLevelName = Application.level;
			Application.level = null;
			foreach (var g in GameObject.all.Where (g => !g.kept && g.transform.parent == null).ToList ()) g.Remove ();
			int first = GameObject.all.Count;
			scenes [name] ();
			Console.WriteLine ("scene loaded: " + name);
			Time.timeSinceLevelLoad = 0;
			foreach (var g in GameObject.all.Skip (first).Where (g => g.transform.parent == null).ToList ()) Enable (g);
			Each (null);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public void AddForce (float x, float y, float z) { velocity = velocity + new Vector3 (x, y, z) * Time.fixedDeltaTime; }
	}

	[Flags]
	public enum RigidbodyConstraints { FreezePositionZ = 8 }

	/// <summary>
	/// An axis-aligned box of the given size at its transform, solid or a trigger.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size;
		public bool isTrigger;
		internal Vector3 min { get { return transform.position - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + size * 0.5f; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static bool Overlap (Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (a.max [i] <= b.min [i] || b.max [i] <= a.min [i]) return false;
			return true;
		}

		/// <summary>
		/// Moves each body by its velocity, then tells the scripts of boxes that began to touch
		/// (solid ones) and of triggers that a body left.
		/// </summary>
		internal static void Step ()
		{
			foreach (var body in Engine.Active<Rigidbody> ()) {
				if (body.useGravity) body.velocity.y -= 9.81f * Time.fixedDeltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.fixedDeltaTime;
			}
			var boxes = Engine.Active<Collider> ();
			touching.RemoveWhere (pair => !boxes.Contains (pair.Item1) || !boxes.Contains (pair.Item2));
			foreach (var a in boxes) foreach (var b in boxes) {
				if (a == b || (a.rigidbody == null && b.rigidbody == null)) continue;
				bool now = Overlap (a, b);
				if (now == touching.Contains ((a, b))) continue;
				if (now) touching.Add ((a, b)); else touching.Remove ((a, b));
				// Overlapping solid boxes are never pushed apart, and only OnCollisionEnter and
				// OnTriggerExit are sent. Unity resolves contacts and also sends the enter, stay
				// and exit messages that are missing here.
				if (now && !a.isTrigger && !b.isTrigger) Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				if (!now && a.isTrigger && b.rigidbody != null) Engine.Send (a.gameObject, "OnTriggerExit", b);
			}
		}

		/// <summary>
		/// The nearest box that the ray enters within the distance; a box it starts inside is not hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			float nearest = distance;
			foreach (var box in Engine.Active<Collider> ()) {
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (direction [i] == 0) {
						if (origin [i] < box.min [i] || origin [i] > box.max [i]) exit = -1;
						continue;
					}
					float t1 = (box.min [i] - origin [i]) / direction [i], t2 = (box.max [i] - origin [i]) / direction [i];
					enter = Math.Max (enter, Math.Min (t1, t2));
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= nearest) { nearest = enter; hit.transform = box.transform; }
			}
			return hit.transform != null;
		}
	}

	public class Animation : Component
	{
		public string playing;
		public void Play (string clip) { playing = clip; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// Does the same as Stop here; Unity's Pause keeps the playback position for UnPause.
		/// </summary>
		public void Pause () { isPlaying = false; }
	}

	public class Texture2D { }

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static void DrawTexture (Rect position, Texture2D image) { }
	}

	public class HideInInspector : Attribute { }

	public static class Time
	{
		public static float deltaTime, fixedDeltaTime = 0.02f, timeScale = 1, timeSinceLevelLoad;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 acceleration;
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }
	}

	public static class Screen
	{
		public static int width = 480, height = 800, sleepTimeout;
		public static void SetResolution (int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName;
		internal static string level;
		public static bool quit;
		public static void LoadLevel (string name) { level = name; }
		public static void OpenURL (string url) { Console.WriteLine ("URL opened: " + url); }
		public static void Quit () { Console.WriteLine ("quit"); quit = true; }
	}

	/// <summary>
	/// Ints kept in a file in the working folder; Save writes them and the next start reads them.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values {
			get { return values ??= File.Exists (file) ? File.ReadLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> (); }
		}
		public static int GetInt (string key) { return Values.TryGetValue (key, out int v) ? v : 0; }
		public static void SetInt (string key, int value) { Values [key] = value; }
		/// <summary>
		/// Only Save writes the file, so values set without it are lost at the next start; Unity
		/// also writes them when the application quits.
		/// </summary>
		public static void Save () { File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value)); }
	}

	/// <summary>
	/// Forwards to the active platform, which PlayGamesPlatform.Activate sets.
	/// </summary>
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI (); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }
		public static void ReportProgress (string achievement, double progress, Action<bool> callback) { Active.ReportProgress (achievement, progress, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievement, double progress, Action<bool> callback);
	}
}
