// Stand-in for the Unity engine: a plain replacement, not the engine. It holds only what the
// game's scripts call, plus the host's part (Host.Frame, Host.Run, Application.levels,
// PlayerPrefs.path, Input.keys) that the start and the tests use to run frames. It draws nothing,
// plays no sound or animation clip, and its physics is plain: velocities and box overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public static class Mathf {
		public static float Round (float f) { return (float)Math.Round (f, MidpointRounding.ToEven); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }

	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// Unlike Unity, which also destroys whole GameObjects and does so at the end of the frame,
		/// this stub removes only a Component, and at once; a GameObject passed here is left as it
		/// is.
		/// </summary>
		public static void Destroy (Object o) {
			Component c = o as Component;
			if (c != null && !c.destroyed) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}
		public static Object[] FindObjectsOfType (Type type) {
			var found = GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
			Array result = Array.CreateInstance (type, found.Length);
			Array.Copy (found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			return c;
		}
		public static GameObject Find (string name) {
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Host.Resume (this, routine); }
		public void Invoke (string methodName, float time) {
			Host.waiting.Add (new Host.Wait { owner = this, due = Time.time + time, method = methodName });
		}
	}

	public class Transform : Component {
		public Transform parent;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		Vector3 angles;
		public Vector3 position {
			// World position is the parent's position plus the local offset, with no parent
			// rotation or scale applied, unlike Unity's full transform.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		// No child rotation is modelled: world and local angles are the same, read back in [0, 360).
		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		static float Wrap (float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		/// <summary>
		/// worldPositionStays is ignored, so the local position is kept as Unity does with false. A
		/// null parent throws here, where Unity detaches the child, and the previous parent's child
		/// list is not updated.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays) {
			parent = p;
			p.children.Add (this);
		}
		public Transform GetChild (int index) { return children[index]; }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }
		public void Translate (float x, float y, float z) { localPosition += new Vector3 (x, y, z); }
		public void Rotate (float x, float y, float z) { localEulerAngles += new Vector3 (x, y, z); }
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			double deg = 180 / Math.PI;
			eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * deg), (float)(Math.Atan2 (d.x, d.z) * deg), 0);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// There is no mass, gravity or drag: a force adds force × deltaTime to the velocity,
		/// whereas a Unity Rigidbody falls under gravity by default.
		/// </summary>
		public void AddForce (Vector3 force) { velocity += force * Time.deltaTime; }
		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z)); }
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Animator : Behaviour {
		public bool applyRootMotion;
		public float speed = 1;
		Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetInteger (string name, int value) { values[name] = value; }
		public int GetInteger (string name) { return values.TryGetValue (name, out object v) ? (int)v : 0; }
		public void SetBool (string name, bool value) { values[name] = value; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Material : Object { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}
	public class TrailRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public static class Resources {
		// The art is not in the project: a blank object of the asked type, named after the path.
		public static Object Load (string path, Type type) {
			Object o = (Object)Activator.CreateInstance (type);
			o.name = path;
			return o;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return Host.step * timeScale; } }
		public static float time;
	}

	public enum KeyCode { LeftArrow, RightArrow }

	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 acceleration;
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		/// <summary>
		/// The new level is built inside this call, and every old object is marked destroyed at
		/// once; Unity's LoadLevel switches scenes only when the frame ends.
		/// </summary>
		public static void LoadLevel (string name) {
			foreach (GameObject g in GameObject.all) {
				g.destroyed = true;
			}
			GameObject.all.Clear ();
			loadedLevelName = name;
			levels[name] ();
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;
		// The host sets the file; what it holds is read at once, as on a relaunch.
		public static string path {
			get { return file; }
			set {
				file = value;
				values.Clear ();
				if (!File.Exists (file)) {
					return;
				}
				foreach (string line in File.ReadAllLines (file)) {
					string[] p = line.Split ('\t');
					float f = float.Parse (p[2], CultureInfo.InvariantCulture);
					values[p[0]] = p[1] == "i" ? (object)(int)f : f;
				}
			}
		}
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int ? (int)v : 0; }
		public static float GetFloat (string key) { return values.TryGetValue (key, out object v) && v is float ? (float)v : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void Save () {
			File.WriteAllLines (file, values.Select (kv => kv.Key + "\t" + (kv.Value is int ? "i" : "f") + "\t" + Convert.ToString (kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	// The host's part of the engine: the frame loop and the plain physics.
	public static class Host {
		public const float step = 0.02f;
		internal class Wait {
			public MonoBehaviour owner;
			public float due;
			public IEnumerator routine;
			public string method;
		}
		internal static List<Wait> waiting = new List<Wait> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		static void Call (Component c, string name, params object[] args) {
			if (!(c is MonoBehaviour) || c.destroyed || c.gameObject.destroyed) {
				return;
			}
			var key = (c.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				methods[key] = m = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (c, args);
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				// A routine that yields null gets due = Time.time. If it was started during
				// Update, the same frame's wait loop resumes it, whereas Unity resumes it on the
				// next frame.
				waiting.Add (new Wait { owner = owner, routine = routine, due = Time.time + (w == null ? 0 : w.seconds) });
			}
		}

		static IEnumerable<MonoBehaviour> Live () {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ());
		}

		static void Each (string name) {
			foreach (MonoBehaviour b in Live ().ToList ()) {
				if (b.enabled && b.started) {
					Call (b, name);
				}
			}
		}

		public static void Frame () {
			foreach (MonoBehaviour b in Live ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in Live ().Where (b => !b.started && b.enabled).ToList ()) {
				b.started = true;
				Call (b, "Start");
			}
			Time.time += Time.deltaTime;
			Each ("FixedUpdate");
			Physics ();
			Each ("Update");
			foreach (Wait w in waiting.Where (w => w.due <= Time.time).ToList ()) {
				waiting.Remove (w);
				if (w.owner.destroyed || w.owner.gameObject.destroyed) {
					continue;
				}
				if (w.routine != null) {
					Resume (w.owner, w.routine);
				} else {
					Call (w.owner, w.method);
				}
			}
			Each ("LateUpdate");
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / step); i++) {
				Frame ();
			}
		}

		static void Physics () {
			var live = GameObject.all.Where (g => g.activeInHierarchy).ToList ();
			foreach (Rigidbody r in live.SelectMany (g => g.components.OfType<Rigidbody> ()).ToList ()) {
				r.transform.position += r.velocity * Time.deltaTime;
			}
			var boxes = live.SelectMany (g => g.components.OfType<BoxCollider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					if (boxes[i].gameObject != boxes[j].gameObject && Overlap (boxes[i], boxes[j])) {
						now.Add ((boxes[i], boxes[j]));
					}
				}
			}
			// Enter and exit messages go to any two overlapping box colliders on different
			// objects, without the Rigidbody that Unity requires on one of them. A solid contact
			// just stops both bodies instead of resolving it.
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ()) {
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) {
					Send (pair.Item1, "OnTriggerEnter", pair.Item2);
					Send (pair.Item2, "OnTriggerEnter", pair.Item1);
				} else {
					Send (pair.Item1, "OnCollisionEnter", new Collision { gameObject = pair.Item2.gameObject });
					Send (pair.Item2, "OnCollisionEnter", new Collision { gameObject = pair.Item1.gameObject });
					foreach (Collider c in new[] { pair.Item1, pair.Item2 }) {
						Rigidbody r = c.GetComponent<Rigidbody> ();
						if (r) {
							r.velocity = Vector3.zero;
						}
					}
				}
			}
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ()) {
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) {
					Send (pair.Item1, "OnTriggerExit", pair.Item2);
					Send (pair.Item2, "OnTriggerExit", pair.Item1);
				}
			}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 s = (a.size + b.size) * 0.5f;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		static void Send (Collider to, string message, object arg) {
			foreach (Component c in to.gameObject.components.ToList ()) {
				Call (c, message, arg);
			}
		}
	}
}
