// Stand-in for the Unity engine, which can't run here: only the members that the project calls,
// doing the engine's own work that the scripts rest on. The host builds each scene's objects and
// calls Engine.Frame to run one frame; scene files, rendering and sound output are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// Like Unity's, a destroyed object reads as false and equals null.
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return (object)a == b || !a && !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction takes effect at once and sends only OnDisable; Unity defers it to the end of
		/// the frame and also sends OnDestroy.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject go) {
				go.components.ForEach (Destroy);
				Engine.objects.Remove (go);
			}
			else if (obj is MonoBehaviour b && b && b.awake) {
				Engine.Send (b, "OnDisable");
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (GameObject target) {
			target.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in Engine.objects) {
				T found = go.GetComponent<T> ();
				if (found != null) return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform;

		public GameObject (string name = "GameObject") : this (name, true) {}

		// A prefab loaded from Resources is an asset, outside the scene.
		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (inScene) Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		/// <summary>
		/// Unity runs Awake and OnEnable inside AddComponent; here a new MonoBehaviour waits for
		/// the next Engine.Frame.
		/// </summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (GetComponent (required.type) == null) AddComponent (required.type);
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.Find (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent (typeof (T));
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field with no parent hierarchy, so local and world position are one, unlike
		/// Unity's Transform.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS (position, rotation, localScale); } }
	}

	public class RectTransform : Transform {
		/// <summary>
		/// Settable here; Unity's rect is read-only and derived from anchors and size.
		/// </summary>
		public Rect rect;
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;
		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable here, unlike Unity, which sends them when
		/// it changes.
		/// </summary>
		public bool enabled = true;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}

		// Runs to the first yield now, then one step a frame after Update.
		public void StartCoroutine (IEnumerator routine) {
			// The yielded value is ignored, so every yield waits exactly one frame, where Unity
			// honours waits such as WaitForSeconds; nothing is returned, unlike Unity's Coroutine.
			if (routine.MoveNext ()) Engine.coroutines.Add ((this, routine));
		}
	}

	public class Camera : Component {}
	public class Canvas : Component { public float scaleFactor = 1; }
	public class BoxCollider : Component { public Vector3 size = new Vector3 (1, 1, 1); }
	public class Sprite : Object {}
	public class AudioClip : Object { public float length; }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, bypassEffects, bypassListenerEffects, bypassReverbZones;
		bool playing;
		float started;
		// A clip plays for its length, or on and on when loop is set.
		public bool isPlaying { get { return playing && (loop || Time.time - started < clip.length); } }
		public void Play () { playing = clip != null; started = Time.time; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
	}

	public class AsyncOperation {
		internal Scene scene;
		public bool isDone { get; internal set; }
	}

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static AsyncOperation loading;

		/// <summary>
		/// One frame: components added since the last frame wake (Awake, OnEnable) as if their scene
		/// had just loaded, then Start, Update, due Invokes, coroutines, gizmos in the editor, and
		/// last a scene load asked for.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame ();
			Gizmos.cubes.Clear ();
			var routines = coroutines.ToArray ();
			var behaviours = new List<MonoBehaviour> ();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour b) behaviours.Add (b);
				}
			}

			foreach (MonoBehaviour b in behaviours) {
				if (b && !b.awake) {
					b.awake = true;
					Send (b, "Awake");
					if (b) Send (b, "OnEnable");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				// Start, like OnEnable above, reaches behaviours whose enabled is false; Unity
				// sends neither until the component is enabled.
				if (b && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b && b.enabled) Send (b, "Update");
			}
			foreach (var due in invokes.FindAll (i => i.time <= Time.time)) {
				invokes.Remove (due);
				if (due.owner) Send (due.owner, due.method);
			}
			foreach (var c in routines) {
				if (!c.owner || !c.routine.MoveNext ()) coroutines.Remove (c);
			}
			if (Application.isEditor) {
				foreach (MonoBehaviour b in behaviours) {
					if (b) Send (b, "OnDrawGizmos");
				}
			}
			if (loading != null) {
				objects.FindAll (go => !go.kept).ForEach (Object.Destroy);
				SceneManager.active = loading.scene;
				loading.isDone = true;
				loading = null;
			}
		}

		/// <summary>
		/// Empties the scene, clock, prefs and input, for a test to start anew.
		/// </summary>
		public static void Reset () {
			new List<GameObject> (objects).ForEach (Object.Destroy);
			invokes.Clear ();
			coroutines.Clear ();
			loading = null;
			SceneManager.active = new Scene ();
			Time.time = 0;
			PlayerPrefs.prefs.Clear ();
			Application.isEditor = false;
			Input.mouseHeld = false;
			Input.touches = new Touch[0];
			Input.acceleration = new Vector3 ();
			Input.keys.Clear ();
			Input.NextFrame ();
		}

		internal static AsyncOperation Load (Scene scene) {
			loading = new AsyncOperation { scene = scene };
			return loading;
		}

		// Messages reach private methods too, as in Unity.
		internal static void Send (MonoBehaviour b, string message) {
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { A, D, S, W, Space }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// The host sets the pointer, touches, tilt and keys; button 0's down and up come from
	/// mouseHeld changing between frames.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool wasHeld, down, up;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		/// <summary>
		/// Only button 0 answers here; other buttons always read false.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }

		internal static void NextFrame () {
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live only in memory for the process, where Unity's PlayerPrefs persist on the
		/// device.
		/// </summary>
		internal static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static string GetString (string key, string defaultValue) { return prefs.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { prefs[key] = value; }
	}

	public static class QualitySettings {
		static int level;
		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int index) { level = index; }
	}

	/// <summary>
	/// Prefabs only: a file Resources/Cars/Red.prefab under the working directory loads as a
	/// GameObject named Red from "Cars".
	/// </summary>
	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			return File.Exists (Path.Combine ("Resources", path + ".prefab")) ? (T)(Object)new GameObject (Path.GetFileName (path), false) : null;
		}

		public static T[] LoadAll<T> (string path) where T : Object {
			string folder = Path.Combine ("Resources", path);
			string[] files = Directory.Exists (folder) ? Directory.GetFiles (folder, "*.prefab", SearchOption.AllDirectories) : new string[0];
			Array.Sort (files);
			return Array.ConvertAll (files, f => (T)(Object)new GameObject (Path.GetFileNameWithoutExtension (f), false));
		}
	}

	public static class Application {
		/// <summary>
		/// Settable by the host; Unity's isEditor is read-only.
		/// </summary>
		public static bool isEditor;
		public static string openedURL;

		// The device's browser: the URL is printed and kept.
		public static void OpenURL (string url) {
			openedURL = url;
			Console.WriteLine ("Open URL: " + url);
		}

		public static void LoadLevel (string name) {
			Engine.Load (new Scene { name = name, buildIndex = -1 });
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Gizmos {
		public static Matrix4x4 matrix;
		public static Color color;
		public static List<(Matrix4x4 matrix, Color color, Vector3 center, Vector3 size)> cubes = new List<(Matrix4x4, Color, Vector3, Vector3)> ();

		/// <summary>
		/// Records the cube with the current matrix and colour instead of drawing it; Engine.Frame
		/// clears the list at its start.
		/// </summary>
		public static void DrawCube (Vector3 center, Vector3 size) {
			cubes.Add ((matrix, color, center, size));
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class SpaceAttribute : Attribute {}
	public class HideInInspector : Attribute {}
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
		public string name;
	}

	// A scene loads at the end of the frame; by index it has no name, by name no index (-1).
	public static class SceneManager {
		internal static Scene active;
		public static Scene GetActiveScene () { return active; }
		public static void LoadScene (int sceneBuildIndex) { Engine.Load (new Scene { buildIndex = sceneBuildIndex }); }
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) { return Engine.Load (new Scene { buildIndex = sceneBuildIndex }); }
	}
}

namespace UnityEngine.UI {
	[RequireComponent (typeof (RectTransform))]
	public abstract class Graphic : MonoBehaviour {
		public Color color = new Color (1, 1, 1, 1);
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic { public Sprite sprite; }
	public class Text : Graphic {}
}
