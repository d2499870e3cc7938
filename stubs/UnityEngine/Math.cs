// A stand-in for the Unity engine, which cannot run here: its vector, rotation and colour types.
// Angles are in degrees; System.Numerics does the quaternion work.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Magnitude (Vector3 a) { return a.magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static float Angle (Vector3 a, Vector3 b) {
			float d = a.magnitude * b.magnitude;
			return d < 1e-15f ? 0 : MathF.Acos (Math.Clamp (Dot (a, b) / d, -1f, 1f)) * 180 / MathF.PI;
		}

		internal static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide (Vector3 a, Vector3 b) { return new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z); }
		internal float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, where normalized returns the zero
		/// vector for a very small vector.
		/// </summary>
		internal Vector3 normalized { get { return this * (1 / magnitude); } }
		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		internal N.Quaternion q;

		internal Quaternion (N.Quaternion q) { this.q = q; }
		internal static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.n, a.q)); }
		internal Quaternion inverse { get { return new Quaternion (N.Quaternion.Inverse (q)); } }

		// Rotates about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			const float r = MathF.PI / 180;
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * r, x * r, z * r));
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			if (forward.magnitude < 1e-6f) return identity;
			Vector3 f = forward.normalized, r = Vector3.Cross (up, f);
			r = r.magnitude < 1e-6f ? new Vector3 (1, 0, 0) : r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (
				r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (N.Quaternion.Normalize (N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0f, 1f))));
		}

		// Angles of Euler (x, y, z), each in [0, 360).
		internal Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3 (0, 0, 1), r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (-f.y, -1f, 1f))), Degrees (MathF.Atan2 (f.x, f.z)), Degrees (MathF.Atan2 (r.y, u.y)));
			}
		}

		static float Degrees (float radians) {
			float d = radians * 180 / MathF.PI % 360;
			if (d < 0) d += 360;
			return d >= 360 ? 0 : MathF.Abs (d);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum Space { World, Self }
}
