// A stand-in for the Unity engine, which cannot run here: levels, the frame, time, input, camera and physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

// The tests look over the scene.
[assembly: InternalsVisibleTo ("Tests")]

namespace UnityEngine {

	public static class Application {
		internal static List<MonoBehaviour> toAwake = new List<MonoBehaviour> ();
		internal static List<GameObject> toDestroy = new List<GameObject> ();
		static Action<string> buildLevel;
		static string nextLevel;

		public static string loadedLevelName { get; private set; }

		// Loads at the end of the frame.
		public static void LoadLevel (string name) { nextLevel = name; }

		// The host's part: empties the engine, takes the hook that builds a level by its name, and loads the first level.
		public static void Boot (Action<string> build, string firstLevel) {
			foreach (GameObject o in GameObject.scene.ToList ()) o.Remove ();
			toDestroy.Clear ();
			nextLevel = null;
			Time.fixedTime = 0;
			Input.Clear ();
			Physics.touching.Clear ();
			buildLevel = build;
			Load (firstLevel);
		}

		// Every object not kept by DontDestroyOnLoad goes; the new level's scripts wake in the order made.
		static void Load (string name) {
			foreach (GameObject o in GameObject.scene.Where (o => o.transform.parent == null && !o.kept).ToList ()) o.Remove ();
			loadedLevelName = name;
			toAwake.Clear ();
			buildLevel (name);
			foreach (MonoBehaviour m in toAwake.Where (m => m.gameObject.live).ToList ()) m.Send ("Awake");
			toAwake.Clear ();
		}

		// The host's part: runs one frame of one fixed step.
		public static void RunFrame () {
			Time.fixedTime += Time.fixedDeltaTime;
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour m in Scripts ().Where (m => m.enabled && !m.started)) {
					m.started = any = true;
					m.Send ("Start");
				}
			}
			foreach (MonoBehaviour m in Scripts ()) if (m.enabled && m.started) m.Send ("FixedUpdate");
			Physics.Step ();
			foreach (MonoBehaviour m in Scripts ()) if (m.enabled && m.started) m.Send ("Update");
			foreach (MonoBehaviour m in Scripts ()) m.RunRepeats ();
			foreach (GameObject o in toDestroy.ToList ()) o.Remove ();
			toDestroy.Clear ();
			Input.EndFrame ();
			string level = nextLevel;
			nextLevel = null;
			if (level != null) Load (level);
		}

		static List<MonoBehaviour> Scripts () {
			return GameObject.scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}

	public static class Time {
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float fixedTime { get; internal set; }
	}

	public enum KeyCode { Space, P }

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool clicked;

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return keys.Count > 0; } }
		public static float GetAxis (string axisName) { return axes.GetValueOrDefault (axisName); }
		public static bool GetKeyUp (KeyCode key) { return keys.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && clicked; }

		// The host's part: holds an axis at a value until it is set again.
		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }

		// The host's part: a key pressed and released, seen by the next frame only.
		public static void PressKey (KeyCode key) { keys.Add (key); }

		// The host's part: a left click at a screen point, seen by the next frame only.
		public static void Click (float x, float y) {
			mousePosition = new Vector3 (x, y, 0);
			clicked = true;
		}

		internal static void EndFrame () {
			keys.Clear ();
			clicked = false;
		}

		internal static void Clear () {
			EndFrame ();
			axes.Clear ();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		internal const int height = 600;
	}

	public struct Ray {
		internal Vector3 origin, direction;
	}

	public struct RaycastHit { }

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		// The perspective ray through a screen point, with a 60° vertical field of view.
		public Ray ScreenPointToRay (Vector3 position) {
			float tan = MathF.Tan (MathF.PI / 6);
			Vector3 view = new Vector3 ((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray { origin = transform.position, direction = transform.rotation * view };
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	// An axis-aligned box at the object's position, size × world scale.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);

		internal Vector3 half {
			get {
				Vector3 h = Vector3.Scale (size, transform.lossyScale) * 0.5f;
				return new Vector3 (MathF.Abs (h.x), MathF.Abs (h.y), MathF.Abs (h.z));
			}
		}

		internal bool Overlaps (BoxCollider other) {
			Vector3 d = transform.position - other.transform.position, h = half + other.half;
			return MathF.Abs (d.x) < h.x && MathF.Abs (d.y) < h.y && MathF.Abs (d.z) < h.z;
		}

		internal bool Hit (Ray ray) {
			Vector3 lo = transform.position - half, hi = transform.position + half;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i];
				if (MathF.Abs (d) < 1e-9f) {
					if (o < lo [i] || o > hi [i]) return false;
					continue;
				}
				float t1 = (lo [i] - o) / d, t2 = (hi [i] - o) / d;
				near = MathF.Max (near, MathF.Min (t1, t2));
				far = MathF.Min (far, MathF.Max (t1, t2));
			}
			return near <= far;
		}
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics {
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			return Colliders ().Any (c => c.Hit (ray));
		}

		// Moves each body by its velocity, then tells both sides of each pair of boxes that begin to overlap.
		internal static void Step () {
			foreach (Rigidbody b in GameObject.scene.SelectMany (o => o.components.OfType<Rigidbody> ()).ToList ())
				b.transform.position += b.velocity * Time.fixedDeltaTime;
			List<BoxCollider> all = Colliders ();
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all [i].rigidbody != null || all [j].rigidbody != null) && all [i].Overlaps (all [j]))
						now.Add ((all [i], all [j]));
			foreach (var (a, b) in now.Where (p => !touching.Contains (p)).ToList ()) {
				if (a.isTrigger || b.isTrigger) {
					Tell (a.gameObject, "OnTriggerEnter", b);
					Tell (b.gameObject, "OnTriggerEnter", a);
				} else {
					Tell (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Tell (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			touching = now;
		}

		static List<BoxCollider> Colliders () {
			return GameObject.scene.SelectMany (o => o.components.OfType<BoxCollider> ()).Where (c => c.enabled).ToList ();
		}

		static void Tell (GameObject o, string message, object arg) {
			foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour> ().ToList ()) m.Send (message, arg);
		}
	}
}
