// Stand-in for the Unity engine (not Unity itself): the value types and math that the scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator * (Vector2 a, float d) {
			return new Vector2 (a.x * d, a.y * d);
		}
		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		/// <summary>Moves current toward target by at most maxDistanceDelta, never past it.</summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		public void Scale (Vector3 scale) {
			x *= scale.x;
			y *= scale.y;
			z *= scale.z;
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion AngleAxis (float degrees, Vector3 axis) {
			float half = degrees * (float)Math.PI / 360, s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		/// <summary>Rotates about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler (Vector3 euler) {
			return AngleAxis (euler.y, new Vector3 (0, 1, 0)) * AngleAxis (euler.x, new Vector3 (1, 0, 0)) * AngleAxis (euler.z, new Vector3 (0, 0, 1));
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection / fromDirection.magnitude, b = toDirection / toDirection.magnitude;
			float w = 1 + a.x * b.x + a.y * b.y + a.z * b.z;
			var c = Vector3.Cross (a, b);
			if (w < 1e-6f) {
				// Opposite directions: half a turn about any axis across them.
				c = Vector3.Cross (a, Math.Abs (a.x) < 0.9f ? new Vector3 (1, 0, 0) : new Vector3 (0, 1, 0));
				w = 0;
			}
			float n = (float)Math.Sqrt (c.x * c.x + c.y * c.y + c.z * c.z + w * w);
			return new Quaternion (c.x / n, c.y / n, c.z / n, w / n);
		}

		/// <summary>Turns from toward to by at most maxDegreesDelta.</summary>
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			if (dot < 0) {
				to = new Quaternion (-to.x, -to.y, -to.z, -to.w);
				dot = -dot;
			}
			float half = (float)Math.Acos (Math.Min (dot, 1f)), angle = half * 2 * Mathf.Rad2Deg;
			if (angle <= maxDegreesDelta)
				return to;
			float t = maxDegreesDelta / angle, s = (float)Math.Sin (half);
			float a = (float)Math.Sin ((1 - t) * half) / s, b = (float)Math.Sin (t * half) / s;
			return new Quaternion (a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;

		public static float Atan2 (float y, float x) {
			return (float)Math.Atan2 (y, x);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float value { get { return (float)random.NextDouble (); } }

		public static float Range (float min, float max) {
			return min + (max - min) * value;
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

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds {
		public Vector3 center, extents;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			extents = size / 2;
		}

		/// <summary>Grows to hold bounds too.</summary>
		public void Encapsulate (Bounds bounds) {
			Vector3 lo = center - extents, hi = center + extents, bLo = bounds.center - bounds.extents, bHi = bounds.center + bounds.extents;
			lo = new Vector3 (Math.Min (lo.x, bLo.x), Math.Min (lo.y, bLo.y), Math.Min (lo.z, bLo.z));
			hi = new Vector3 (Math.Max (hi.x, bHi.x), Math.Max (hi.y, bHi.y), Math.Max (hi.z, bHi.z));
			center = (lo + hi) / 2;
			extents = (hi - lo) / 2;
		}
	}

	public enum KeyCode {
		Space = 32
	}
}
