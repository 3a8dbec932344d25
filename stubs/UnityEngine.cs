// Unity engine stand-in, not Unity: the engine members the scripts call, scene loading and a player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;
		internal static List<GameObject> scene = new List<GameObject> ();

		/// <summary>
		/// True for any non-null reference in this stub, unlike Unity, where a destroyed object
		/// also tests false.
		/// </summary>
		public static implicit operator bool (Object o) { return (object) o != null; }

		public static T[] FindObjectsOfType<T> () {
			return scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public static GameObject Find (string name) { return scene.FirstOrDefault (g => g.activeSelf && g.name == name); }
		public static GameObject FindWithTag (string tag) { return scene.FirstOrDefault (g => g.activeSelf && g.tag == tag); }

		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour> ())
				received |= behaviour.Call (methodName, value);
			// A message nobody receives throws here, unlike Unity, which logs an error and goes
			// on.
			if (!received)
				throw new System.MissingMethodException (name, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.GetComponent<Animation> (); } }
	}

	public class MonoBehaviour : Component {
		List<IEnumerator> coroutines = new List<IEnumerator> ();
		int state; // 0 new, 1 awoken, 2 started

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				coroutines.Add (routine);
		}

		internal bool Call (string methodName, object value = null) {
			var method = GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value });
			return method != null;
		}

		// Phases of a frame: 0 Awake, 1 Start, 2 Update, 3 coroutines that are due.
		internal void Step (int phase) {
			if (phase == state && phase < 2)
				Call (++state == 1 ? "Awake" : "Start");
			else if (phase == 2 && state == 2)
				Call ("Update");
			else if (phase == 3)
				coroutines.RemoveAll (c => !(c.Current is WaitForSeconds wait && Time.time < wait.until) && !c.MoveNext ());
		}
	}

	public static class PlayerLoop {
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			for (int phase = 0; phase < 4; phase++)
				foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour> ())
					if (behaviour.gameObject.activeSelf)
						behaviour.Step (phase);
		}
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }
	}

	public class Terrain : Component {
		public System.Func<float, float, float> height;
		public static Terrain activeTerrain { get { return FindObjectsOfType<Terrain> ().FirstOrDefault (); } }
		public float SampleHeight (Vector3 worldPosition) { return height (worldPosition.x, worldPosition.z); }
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
	}

	public enum WrapMode { Default, Once }

	public class Animation : Component {
		public WrapMode wrapMode;
		public string clip;
		/// <summary>
		/// Only records the clip name; unlike Unity, nothing plays and no result is returned.
		/// </summary>
		public void Play (string animation) { clip = animation; }
	}

	public class Collider : Component { }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator N.Vector3 (Vector3 v) { return new N.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return (N.Vector3) a + (N.Vector3) b; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return (N.Vector3) a - (N.Vector3) b; }
		public static Vector3 operator * (Vector3 a, float d) { return (N.Vector3) a * d; }
		public static float Distance (Vector3 a, Vector3 b) { return N.Vector3.Distance (a, b); }
	}

	// Unity's axes: y up, z forward.
	public struct Quaternion {
		N.Quaternion q;
		public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

		public static Quaternion LookRotation (Vector3 forward) {
			var f = N.Vector3.Normalize (forward);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (System.MathF.Atan2 (f.X, f.Z), -System.MathF.Asin (f.Y), 0) };
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, System.Math.Clamp (t, 0, 1)) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) { return N.Vector3.Transform (point, rotation.q); }
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Mathf {
		public static float Floor (float f) { return System.MathF.Floor (f); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, float> prefs = new Dictionary<string, float> ();
		/// <summary>
		/// Ints and floats share one store here, so GetInt reads a float saved by SetFloat,
		/// truncated; Unity keeps the two types apart.
		/// </summary>
		public static int GetInt (string key) { return (int) GetFloat (key); }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static float GetFloat (string key) { return prefs.GetValueOrDefault (key); }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application {
		// The build's scenes in index order, set by the host.
		public static (string name, System.Action build)[] levels;
		public static int loadedLevel;
		public static string loadedLevelName, openedURL;

		public static void LoadLevel (string name) { LoadLevel (System.Array.FindIndex (levels, l => l.name == name)); }

		public static void LoadLevel (int index) {
			Object.scene.Clear ();
			loadedLevel = index;
			loadedLevelName = levels[index].name;
			levels[index].build ();
		}

		/// <summary>
		/// Loads at once and returns nothing to wait on, unlike Unity, which loads over later
		/// frames and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync (int index) { LoadLevel (index); }

		// No browser here: prints the address and keeps it.
		public static void OpenURL (string url) {
			openedURL = url;
			Debug.Log ("open " + url);
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Component { public bool enabled = true; }
	public class Slider : Component { public float value; }
	public class Toggle : Component { public bool isOn; }
	public class Text : Component { public string text; }
}
