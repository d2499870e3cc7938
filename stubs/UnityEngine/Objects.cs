// A stand-in for the Unity engine, which cannot run here: objects, components, scripts and transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		/// <summary>
		/// A component passed here throws InvalidCastException, unlike Unity, which copies the
		/// component's whole object.
		/// </summary>
		public static Object Instantiate (Object original) {
			Transform t = ((GameObject) original).transform;
			return Instantiate (original, t.position, t.rotation);
		}

		// The copy, with its children and components, joins the scene; its scripts wake before it is returned.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject) original).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour m in copy.GetComponentsInChildren<MonoBehaviour> ())
				m.Send ("Awake");
			return copy;
		}

		// Takes the object and its children out at the end of the frame.
		public static void Destroy (Object obj) {
			// A component or any other non-GameObject argument is ignored here, unlike Unity,
			// which removes that component.
			if (obj is GameObject o) Application.toDestroy.Add (o);
		}

		// Keeps the whole object of a component, or the object itself, across levels.
		public static void DontDestroyOnLoad (Object target) {
			Transform t = target is Component c ? c.transform : ((GameObject) target).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept, prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		// The host's part: makes an object in the scene.
		public GameObject (string name) {
			this.name = name;
			transform = (Transform) Add (new Transform ());
			scene.Add (this);
		}

		// The host's part: gives the object a component; a script wakes once its level is built.
		public T AddComponent<T> () where T : Component, new () {
			T c = (T) Add (new T ());
			if (c is MonoBehaviour m) Application.toAwake.Add (m);
			return c;
		}

		// The host's part: takes the object and its children out of the scene, to be copied by Instantiate.
		public GameObject AsPrefab () {
			foreach (GameObject o in Tree ()) {
				o.prefab = true;
				scene.Remove (o);
			}
			return this;
		}

		/// <summary>
		/// A tag that no object carries gives null here, whether or not it is defined, unlike
		/// Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return scene.FirstOrDefault (o => o.tag == tag); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> () { return Tree ().SelectMany (o => o.components.OfType<T> ()).ToArray (); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		internal bool live { get { return !destroyed && !prefab; } }

		internal IEnumerable<GameObject> Tree () {
			return new[] { this }.Concat (transform.children.ToList ().SelectMany (t => t.gameObject.Tree ()));
		}

		Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// Copies the fields of each component one by one.
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag };
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			t.parentTransform = parent;
			parent?.children.Add (t);
			foreach (Component c in components.Where (c => !(c is Transform)))
				copy.Add (c.Clone ());
			foreach (Transform child in transform.children)
				child.gameObject.Copy (t);
			return copy;
		}

		internal void Remove () {
			foreach (GameObject o in Tree ()) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
				scene.Remove (o);
			}
			transform.parentTransform?.children.Remove (transform);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		/// <summary>
		/// Reference fields are copied as they stand, so a field pointing into the original object
		/// still points there in the copy, unlike Unity's Instantiate, which redirects such
		/// references to the copy.
		/// </summary>
		internal virtual Component Clone () { return (Component) MemberwiseClone (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		List<(string method, float next, float rate)> repeats = new List<(string, float, float)> ();

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			repeats.Add ((methodName, Time.fixedTime + time, repeatRate));
		}

		internal void RunRepeats () {
			for (int i = 0; i < repeats.Count; i++)
				for (var r = repeats [i]; r.next <= Time.fixedTime + 1e-4f; repeats [i] = r) {
					r.next += r.rate;
					Send (r.method);
				}
		}

		// The engine's messages are found whatever their access.
		internal void Send (string message, params object[] args) {
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override Component Clone () {
			MonoBehaviour m = (MonoBehaviour) base.Clone ();
			m.started = false;
			m.repeats = new List<(string, float, float)> ();
			return m;
		}
	}

	// World position, rotation and scale go through the parents.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Vector3.Divide (s, value.lossyScale);
			}
		}

		internal Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Divide (parent.rotation.inverse * (value - parent.position), parent.lossyScale); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3 (0, 1, 0); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Quaternion e = Quaternion.Euler (xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self) localRotation = localRotation * e;
			else rotation = e * rotation;
		}

		public void LookAt (Transform target, Vector3 worldUp) {
			rotation = Quaternion.LookRotation (target.position - position, worldUp);
		}
	}
}
