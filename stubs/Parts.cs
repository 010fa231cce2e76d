// Stand-in for the Unity engine (not Unity itself): the parts the scripts use, which record what they
// are told, plus camera, 2D physics, input, time and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material ownMaterial = new Material ();

		/// <summary>The first read gives this renderer its own copy of what was set.</summary>
		public Material material {
			get {
				if ((object)ownMaterial != null && ownMaterial.owner != this)
					ownMaterial = new Material (ownMaterial) { owner = this };
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		/// <summary>A unit box around the object's position.</summary>
		public Bounds bounds { get { return new Bounds (transform.position, new Vector3 (1, 1, 1)); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public string sortingLayerName = "Default";
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetPosition (int index, Vector3 position) {
			positions [index] = position;
		}
		public Vector3 GetPosition (int index) {
			return positions [index];
		}
		public void SetWidth (float start, float end) {
			startWidth = start;
			endWidth = end;
		}
	}

	public class Material : Object {
		public Color color = new Color (1, 1, 1, 1);
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		internal Renderer owner;

		public Material () {
		}
		public Material (Material source) {
			name = source.name;
			color = source.color;
			shader = source.shader;
			floats = new Dictionary<string, float> (source.floats);
		}

		public void SetFloat (string property, float value) {
			floats [property] = value;
		}
		public float GetFloat (string property) {
			float value;
			return floats.TryGetValue (property, out value) ? value : 0;
		}
	}

	public class Shader : Object {
	}

	public class Sprite : Object {
	}

	public class TextMesh : Component {
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>Records the last state played and the last trigger set.</summary>
	public class Animator : Behaviour {
		public string lastState, lastTrigger;

		public void Play (string stateName) {
			lastState = stateName;
		}
		public void SetTrigger (string name) {
			lastTrigger = name;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
		public void Stop () {
			isPlaying = false;
		}
	}

	/// <summary>Looks along +z from its position.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5, fieldOfView = 60;
		public bool orthographic;
		public Rect rect = new Rect (0, 0, 1, 1);

		/// <summary>The first live camera.</summary>
		public static Camera main { get { return Host.All<Camera> ().FirstOrDefault (); } }

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float width = rect.width * Screen.width, height = rect.height * Screen.height;
			float x = (position.x - rect.x * Screen.width) / width * 2 - 1, y = (position.y - rect.y * Screen.height) / height * 2 - 1;
			float half = orthographic ? orthographicSize : position.z * (float)Math.Tan (fieldOfView * Math.PI / 360);
			return transform.position + new Vector3 (x * half * width / height, y * half, position.z);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		/// <summary>The box, centred on the object.</summary>
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs (a.x - b.x) * 2 < size.x + other.size.x && Math.Abs (a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public class Collision2D {
	}

	/// <summary>The body moves by its velocity each frame.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D {
		/// <summary>The nearest enabled collider on a layer in layerMask, within distance; collider null when none.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var hit = new RaycastHit2D ();
			float length = (float)Math.Sqrt (direction.x * direction.x + direction.y * direction.y);
			float dx = direction.x / length, dy = direction.y / length;
			foreach (var c in Host.All<Collider2D> ()) {
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				Vector3 p = c.transform.position;
				float near = 0, far = distance;
				Slab (origin.x, dx, p.x - c.size.x / 2, p.x + c.size.x / 2, ref near, ref far);
				Slab (origin.y, dy, p.y - c.size.y / 2, p.y + c.size.y / 2, ref near, ref far);
				if (near <= far) {
					distance = near;
					hit.collider = c;
					hit.point = new Vector2 (origin.x + dx * near, origin.y + dy * near);
				}
			}
			return hit;
		}

		static void Slab (float origin, float direction, float min, float max, ref float near, ref float far) {
			if (direction == 0) {
				if (origin < min || origin > max)
					near = float.PositiveInfinity;
				return;
			}
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max (near, Math.Min (a, b));
			far = Math.Min (far, Math.Max (a, b));
		}
	}

	public static class LayerMask {
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Ignore Raycast", 2 } };

		/// <summary>Names other than the built-in ones get layers from 8 on.</summary>
		public static int NameToLayer (string layerName) {
			int layer;
			if (!layers.TryGetValue (layerName, out layer))
				layers [layerName] = layer = layers.Count + 6;
			return layer;
		}

		public static int GetMask (params string[] layerNames) {
			int mask = 0;
			foreach (var layerName in layerNames)
				mask |= 1 << NameToLayer (layerName);
			return mask;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	/// <summary>The host sets what is pressed for one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		internal static HashSet<string> pressed = new HashSet<string> ();

		public static bool GetButtonDown (string buttonName) {
			return pressed.Contains (buttonName);
		}
		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains (key.ToString ());
		}
	}

	public static class Debug {
		public static void LogError (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Resources {
		/// <summary>A material from Resources/ beside the program, by name; null when absent.</summary>
		public static Object Load (string path) {
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".mat");
			return File.Exists (file) ? new Material { name = Path.GetFileName (path) } : null;
		}
	}
}
