// Stand-in for the Unity engine: the objects, maths, time, saved data, audio, screen and input
// that the race level uses, and the player loop that runs them, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unity's bool conversion is also false for a destroyed object; this stub has no destroy,
		/// so only null gives false.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component> ();
		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.GetActiveScene ().objects.Add (this);
		}

		//active objects of the loaded scene only, as in Unity
		public static GameObject Find (string name)
		{
			return SceneManager.GetActiveScene ().objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// Only sets the flag; Unity would also call OnEnable or OnDisable, which this stub never
		/// does.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public T GetComponent<T> () where T : Component
		{
			return (T) GetComponent (typeof (T));
		}

		//Awake runs as the component is added
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { name = name, gameObject = this };
			components.Add (component);
			(component as MonoBehaviour)?.Call ("Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class Camera : Component
	{
		public static Camera main {
			// Returns the first camera in the scene, active or not and whatever its tag, while
			// Unity takes the first enabled camera tagged MainCamera.
			get { return SceneManager.GetActiveScene ().objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		//Awake, Start, Update and Invoke reach the script's own methods by name, private ones too
		internal void Call (string method)
		{
			try {
				GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		public void StartCoroutine (IEnumerator routine)
		{
			PlayerLoop.Resume (routine);
		}

		public void Invoke (string method, float time)
		{
			StartCoroutine (InvokeAfter (method, time));
		}

		IEnumerator InvokeAfter (string method, float time)
		{
			yield return new WaitForSeconds (time);
			Call (method);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	//runs the loaded scene's scripts and coroutines, one frame each call, as Unity does
	public static class PlayerLoop
	{
		public const float frameStep = 0.02f;

		class Waiting
		{
			public IEnumerator routine;
			public double wakeTime;
			public int frame;
		}

		static readonly List<Waiting> waiting = new List<Waiting> ();

		//runs a coroutine up to its next yield: null waits a frame, WaitForSeconds a scaled time
		internal static void Resume (IEnumerator routine)
		{
			bool running = false;
			try {
				running = routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
			}
			if (running) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add (new Waiting { routine = routine, wakeTime = Time.now + (wait == null ? 0 : wait.seconds), frame = Time.frameCount });
			}
		}

		//a scene load drops the old scene's coroutines
		internal static void DropAll ()
		{
			waiting.Clear ();
		}

		public static void RunFrame ()
		{
			Time.deltaTime = frameStep * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.frameCount++;
			SceneManager.LoadPending ();

			GameObject[] objects = SceneManager.GetActiveScene ().objects.ToArray ();
			// GetComponent gives each object's first MonoBehaviour only, so a second script on the
			// same object gets no Start or Update, unlike Unity, which runs every enabled script.
			MonoBehaviour[] scripts = objects.Select (o => (MonoBehaviour) o.GetComponent (typeof (MonoBehaviour))).Where (s => s != null).ToArray ();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && script.gameObject.activeSelf) {
					script.started = true;
					script.Call ("Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && script.gameObject.activeSelf) {
					script.Call ("Update");
				}
			}
			foreach (Waiting w in waiting.ToArray ()) {
				if (w.frame < Time.frameCount && Time.now >= w.wakeTime && waiting.Remove (w)) {
					Resume (w.routine);
				}
			}
			Input.pressed.Clear ();
		}
	}

	//an exception in a script is printed, and the frame goes on, as in Unity
	public static class Debug
	{
		public static void LogException (Exception exception)
		{
			Console.WriteLine (exception.GetType ().Name + ": " + exception.Message + " (" + exception.StackTrace.Split ('\n')[0].Trim () + ")");
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		internal static double now;
		internal static double levelLoadTime;
		internal static int frameCount;

		public static float time {
			get { return (float) now; }
		}

		public static float timeSinceLevelLoad {
			get { return (float) (now - levelLoadTime); }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		//equal when closer than 0.00001, as in Unity
		public static bool operator == (Vector3 a, Vector3 b)
		{
			return Distance (a, b) < 1e-5f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Vector3 v && this == v;
		}

		public override int GetHashCode ()
		{
			// A constant hash, unlike Unity, which hashes the components; equal vectors still hash
			// alike.
			return 0;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color (1, 0, 0, 1); }
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Round (float f)
		{
			return (float) Math.Round (f);
		}

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			if (Math.Abs (target - current) <= maxDelta) {
				return target;
			}
			return current + Math.Sign (target - current) * maxDelta;
		}
	}

	//kept in memory; a value is read back only as the type it was saved as, as in Unity
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return saved.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			saved.Clear ();
		}

		/// <summary>
		/// Writes nothing, unlike Unity, which stores the values persistently; here they last only
		/// as long as the process.
		/// </summary>
		public static void Save ()
		{
		}

		public static void SetInt (string key, int value)
		{
			saved[key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			saved[key] = value;
		}

		public static void SetString (string key, string value)
		{
			saved[key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return saved.TryGetValue (key, out object value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return saved.TryGetValue (key, out object value) && value is float f ? f : defaultValue;
		}
	}

	public class AudioClip : Object
	{
	}

	//the speaker's stand-in: it prints the clip it plays
	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Assignable fields here, while Unity's Screen.width and Screen.height are read-only
		/// properties.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed.Contains (key);
		}

		//the host presses a key for the next frame
		public static void Press (KeyCode key)
		{
			pressed.Add (key);
		}
	}
}
