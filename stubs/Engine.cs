// Stand-in for the Unity engine (not Unity itself): objects, components and transforms, enough for
// the game's scripts to run in a scene that Host steps.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>Clones the whole object (components with their fields, children) and returns the clone of what was passed.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = source.Clone ();
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var b in copy.transform.GetComponentsInChildren<MonoBehaviour> ())
				Host.Call (b, "Awake", null);
			return original is GameObject ? copy : copy.components [source.components.IndexOf ((Component)original)];
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Host.doomed.Add (obj);
		}

		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals (object other) {
			return base.Equals (other);
		}
		public override int GetHashCode () {
			return base.GetHashCode ();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public int layer;

		public GameObject (string name) {
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Host.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour)
				Host.Call (c as MonoBehaviour, "Awake", null);
			return c;
		}

		/// <summary>Calls the method of that name, public or not, on each MonoBehaviour of this object.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				Host.Call (b, methodName, value);
		}

		internal GameObject Clone () {
			var copy = new GameObject (name) { layer = layer };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (var c in components.Skip (1)) {
				var clone = (Component)c.Copy ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone ().transform.Attach (copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal object Copy () {
			return MemberwiseClone ();
		}

		/// <summary>This object's and all below it.</summary>
		public T[] GetComponentsInChildren<T> () {
			var found = gameObject.components.OfType<T> ().ToList ();
			foreach (Transform child in transform)
				found.AddRange (child.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		/// <summary>This object's or the nearest above it.</summary>
		public T GetComponentInParent<T> () {
			var found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T> ();
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		/// <summary>The parent's world position plus localPosition.</summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				var p = position;
				Attach (value);
				position = p;
			}
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}

		internal void Attach (Transform newParent) {
			if ((object)parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if ((object)newParent != null)
				newParent.children.Add (this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs to the first yield now; then yield null waits a frame, WaitForSeconds game time.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Host.StartCoroutine (this, routine);
		}

		public static void print (object message) {
			System.Console.WriteLine (message);
		}
	}
}
