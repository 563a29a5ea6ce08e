// Stand-in for the Unity engine: the members the scripts call, and Host, the part of the host
// that runs frames (Start, Update, coroutines). It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		internal static List<MonoBehaviour> starting = new List<MonoBehaviour> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();

		/// <summary>
		/// Forgets every behaviour and coroutine, the time and the input, for a new launch.
		/// </summary>
		public static void Reset () {
			starting.Clear ();
			behaviours.Clear ();
			routines.Clear ();
			Time.time = 0;
			Input.touchCount = 0;
			Input.pressed = false;
			Input.Frame ();
		}

		/// <summary>
		/// Runs one frame: new behaviours' Start, every enabled behaviour's Update, then the
		/// coroutines that were due when the frame began.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.Frame ();
			Coroutine[] due = routines.Where (r => Time.time >= r.resumeAt).ToArray ();
			foreach (MonoBehaviour behaviour in starting.ToArray ()) {
				starting.Remove (behaviour);
				behaviours.Add (behaviour);
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (behaviour.enabled) {
					Call (behaviour, "Update");
				}
			}
			foreach (Coroutine routine in due) {
				Step (routine);
			}
		}

		static void Call (MonoBehaviour behaviour, string name) {
			MethodInfo method = behaviour.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke (behaviour, null);
			}
		}

		internal static void Step (Coroutine routine) {
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {

		internal static bool pressed;

		public static bool anyKeyDown { get; private set; }

		/// <summary>Fingers on the screen, held by the host until it lets go.</summary>
		public static int touchCount { get; set; }

		/// <summary>A key press or a tap: anyKeyDown is true in the next frame only.</summary>
		public static void Press () {
			pressed = true;
		}

		internal static void Frame () {
			anyKeyDown = pressed;
			pressed = false;
		}
	}

	/// <summary>Keeps its keys in a plain file, a line each, so they last across launches.</summary>
	public static class PlayerPrefs {

		public static string path = "PlayerPrefs.txt";

		public static bool HasKey (string key) {
			return Load ().ContainsKey (key);
		}

		public static void SetString (string key, string value) {
			Dictionary<string, string> prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (path, prefs.Select (pref => pref.Key + "\t" + pref.Value));
		}

		static Dictionary<string, string> Load () {
			if (!File.Exists (path)) {
				return new Dictionary<string, string> ();
			}
			return File.ReadAllLines (path).Select (line => line.Split ('\t')).ToDictionary (pair => pair [0], pair => pair [1]);
		}
	}

	public class GameObject {

		public string name;
		public Transform transform;
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
		}

		/// <summary>A Transform type replaces the object's transform, as a RectTransform does.</summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			if (component is Transform) {
				transform = component as Transform;
			} else {
				components.Add (component);
			}
			if (component is MonoBehaviour) {
				Host.starting.Add (component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return transform as T ?? components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls every method of that name on the object's components; where none has it,
		/// writes the console's error with the object and the value.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			object[] args = value == null ? new object[0] : new object[] { value };
			bool received = false;
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && method.GetParameters ().Length == args.Length) {
					method.Invoke (component, args);
					received = true;
				}
			}
			if (!received) {
				Console.Error.WriteLine ("SendMessage " + methodName + " has no receiver! (" + name + (value == null ? "" : ", " + value) + ")");
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		/// <summary>Runs the routine to its first yield at once; Host.Frame resumes it.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine ();
			coroutine.body = routine;
			Host.routines.Add (coroutine);
			Host.Step (coroutine);
			return coroutine;
		}
	}

	public sealed class Coroutine {
		internal IEnumerator body;
		internal float resumeAt;
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>Moves with its parent; the parent's scale and rotation are not applied.</summary>
	public class Transform : Component {

		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform = value;
				position = world;
			}
		}
	}

	public class RectTransform : Transform {
	}

	public class BoxCollider2D : Behaviour {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Animator : Behaviour {

		/// <summary>The stand-in plays no animation.</summary>
		public void SetBool (string name, bool value) {
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
