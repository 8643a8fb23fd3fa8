// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ and
// player/ call. Engine, at the end, is its engine side, which player/ drives frame by frame.
// AndroidJavaClass and AndroidJavaObject stand for the Java bridge to the exit-dialog plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity's Vector3 indexer throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) {
			return Turn (new Vector3 (0, 1, 0), y) * Turn (new Vector3 (1, 0, 0), x) * Turn (new Vector3 (0, 0, 1), z);
		}
		static Quaternion Turn (Vector3 axis, float degrees) {
			Vector3 v = axis * (float)Math.Sin (degrees * Math.PI / 360);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (degrees * Math.PI / 360));
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public override string ToString () { return string.Format ("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collision {
		public Collider collider;
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum AudioRolloffMode { Linear }

	public class GameObject {
		public string name;
		public Transform transform;
		bool activeSelf = true;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only stores the flag, which activeInHierarchy and Engine.Active read; Unity also sends
		/// OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}
		/// <summary>
		/// A new script gets no Awake here until the next Engine.Step, whereas Unity calls Awake
		/// inside AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T) return (T)component;
			}
			return null;
		}
	}

	public class Component {
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
		public Collider collider { get { return gameObject.GetComponent<Collider> (); } }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Engine.time + time));
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse (parent.rotation) * (value - parent.position), scale = parent.lossyScale;
				localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}
		public void Rotate (float x, float y, float z) {
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		Vector3 half { get { return Vector3.Scale (transform.lossyScale, size) * 0.5f; } }

		// Where the ray enters the box, in units along it, or -1 where it misses.
		internal float Hit (Ray ray) {
			Quaternion back = Quaternion.Inverse (transform.rotation);
			Vector3 o = back * (ray.origin - transform.position), d = back * ray.direction, s = half;
			// A ray that starts inside the box hits it at distance 0 here, whereas Unity's
			// raycasts miss colliders that contain their origin.
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs (o[i]) > s[i]) return -1;
					continue;
				}
				float a = (-s[i] - o[i]) / d[i], b = (s[i] - o[i]) / d[i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			return near <= far ? near : -1;
		}

		// Half the size of the world-aligned box around the turned box.
		internal Vector3 Extent () {
			Quaternion q = transform.rotation;
			Vector3 s = half, sum = new Vector3 ();
			foreach (Vector3 edge in new [] { q * new Vector3 (s.x, 0, 0), q * new Vector3 (0, s.y, 0), q * new Vector3 (0, 0, s.z) }) {
				sum = sum + new Vector3 (Math.Abs (edge.x), Math.Abs (edge.y), Math.Abs (edge.z));
			}
			return sum;
		}
	}

	public class Sprite {
		public string name;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float volume = 1;
		public void Play () {
			Console.WriteLine ("audio: " + clip.name + (loop ? ", looping" : ""));
		}
		public void PlayDelayed (float delay) {
			Console.WriteLine ("audio: " + clip.name + " in " + delay + " s");
		}
		public void PlayOneShot (AudioClip sound) {
			Console.WriteLine ("audio: " + sound.name + " at volume " + volume);
		}
	}

	// An orthographic camera, ten units high.
	public class Camera : Component {
		/// <summary>
		/// The half-height is fixed and all rays run parallel, whereas Unity's cameras can be
		/// perspective or have any orthographicSize.
		/// </summary>
		const float size = 5;
		/// <summary>
		/// The first active, enabled camera is taken with no tag check, whereas Unity's Camera.main
		/// looks for the MainCamera tag.
		/// </summary>
		public static Camera main {
			get {
				List<Camera> cameras = Engine.Active<Camera> ();
				return cameras.Count > 0 ? cameras[0] : null;
			}
		}
		// World units to one pixel.
		static float unit { get { return size * 2 / Screen.height; } }
		public Ray ScreenPointToRay (Vector3 point) {
			Vector3 local = new Vector3 ((point.x - Screen.width / 2f) * unit, (point.y - Screen.height / 2f) * unit, 0);
			return new Ray (transform.position + transform.rotation * local, transform.rotation * new Vector3 (0, 0, 1));
		}
		public Vector3 WorldToScreenPoint (Vector3 point) {
			Vector3 local = Quaternion.Inverse (transform.rotation) * (point - transform.position);
			return new Vector3 (local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
		}
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Engine.Active<BoxCollider> ()) {
				float distance = box.Hit (ray);
				if (distance >= 0 && distance < nearest) {
					nearest = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetKeyUp (KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Time {
		/// <summary>
		/// A fixed, settable step, whereas Unity's deltaTime is read-only and measures each frame.
		/// </summary>
		public static float deltaTime = 1 / 60f;
	}

	public static class Screen {
		/// <summary>
		/// Plain fields that the host sets, whereas Unity's Screen.width and height are read-only.
		/// </summary>
		public static int width, height;
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static void LoadLevel (int index) {
			if (index < 0 || index >= Engine.scenes.Count) Console.WriteLine ("error: there is no scene " + index);
			else Engine.pending = index;
		}
		public static void LoadLevel (string name) {
			int index = Engine.scenes.FindIndex (scene => scene.name == name);
			if (index < 0) Console.WriteLine ("error: there is no scene named " + name);
			else Engine.pending = index;
		}
		public static void OpenURL (string url) {
			Console.WriteLine ("open url: " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, whereas Unity's PlayerPrefs keeps them in
		/// storage between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) {
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	// Finds a .png under the Resources folder of the build output.
	public static class Resources {
		static Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite> ();
		public static T Load<T> (string path) where T : Sprite, new () {
			Sprite sprite;
			if (!loaded.TryGetValue (path, out sprite) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"))) {
				loaded[path] = sprite = new T { name = path };
			}
			return (T)sprite;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine ("log: " + message);
		}
	}

	public class AndroidJavaObject {
		protected string className;
		public AndroidJavaObject (string className) { this.className = className; }
		public void Call (string methodName) {
			Console.WriteLine ("java: " + className + "." + methodName + "()");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
		public T CallStatic<T> (string methodName) where T : AndroidJavaObject {
			Call (methodName);
			// Hands back a fresh object named after the class whatever the Java method would
			// return, whereas Unity returns that method's result.
			return (T)new AndroidJavaObject (className);
		}
	}

	// The engine side: the scenes in build order, the objects of the loaded one, and the frame step.
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool mouseDown;
		public static KeyCode keyUp;
		internal static int pending = -1;
		internal static double time;
		internal static List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		// One frame; true where it ended by loading a scene.
		public static bool Step () {
			List<MonoBehaviour> scripts = Active<MonoBehaviour> ();
			foreach (MonoBehaviour script in scripts) {
				if (script.awake) continue;
				script.awake = true;
				Send (script, "Awake", null);
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started) continue;
				script.started = true;
				Send (script, "Start", null);
			}
			foreach (MonoBehaviour script in scripts) {
				Send (script, "Update", null);
			}
			time += Time.deltaTime;
			foreach (var call in invokes.FindAll (call => call.due <= time)) {
				invokes.Remove (call);
				Send (call.script, call.method, null);
			}
			Contacts ();
			mouseDown = false;
			keyUp = KeyCode.None;
			if (pending < 0) return false;
			objects.Clear ();
			invokes.Clear ();
			touching.Clear ();
			Application.loadedLevel = pending;
			pending = -1;
			scenes[Application.loadedLevel].build ();
			Console.WriteLine ("scene " + Application.loadedLevel + ": " + scenes[Application.loadedLevel].name);
			return true;
		}

		// Sends OnTriggerEnter or OnCollisionEnter to both sides of each pair that has begun to overlap.
		static void Contacts () {
			List<BoxCollider> boxes = Active<BoxCollider> ();
			List<Vector3> extents = boxes.ConvertAll (box => box.Extent ());
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					Vector3 apart = boxes[i].transform.position - boxes[j].transform.position, reach = extents[i] + extents[j];
					// Any two overlapping boxes get messages, with no Rigidbody needed and nothing
					// pushed apart, whereas Unity sends contact messages only where a Rigidbody is
					// involved.
					if (Math.Abs (apart.x) > reach.x || Math.Abs (apart.y) > reach.y || Math.Abs (apart.z) > reach.z) continue;
					now.Add ((boxes[i], boxes[j]));
					if (touching.Contains ((boxes[i], boxes[j]))) continue;
					bool trigger = boxes[i].isTrigger || boxes[j].isTrigger;
					Message (boxes[i], boxes[j], trigger);
					Message (boxes[j], boxes[i], trigger);
				}
			}
			touching = now;
		}

		static void Message (Collider self, Collider other, bool trigger) {
			foreach (Component component in self.gameObject.components.ToArray ()) {
				if (component is MonoBehaviour) {
					Send ((MonoBehaviour)component, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { collider = other });
				}
			}
		}

		// Calls a script's method by name, with the argument where it takes one; an exception is
		// printed and the frame goes on, as in Unity.
		static void Send (MonoBehaviour script, string method, object argument) {
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return;
			try {
				info.Invoke (script, info.GetParameters ().Length == 0 ? null : new [] { argument });
			} catch (TargetInvocationException e) {
				Console.WriteLine ("error: " + e.InnerException.GetType ().Name + " in " + script.GetType ().Name + "." + method);
			}
		}

		internal static List<T> Active<T> () where T : Component {
			List<T> found = new List<T> ();
			foreach (GameObject o in objects) {
				if (!o.activeInHierarchy) continue;
				foreach (Component component in o.components) {
					if (component is T && component.enabled) found.Add ((T)component);
				}
			}
			return found;
		}
	}
}
