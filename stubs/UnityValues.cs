// Stand-in for Unity's value types, with their real arithmetic: only the members that the project
// calls.
using System;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;
		public static Color clear { get { return new Color (0, 0, 0, 0); } }

		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static implicit operator Color32 (Color c) {
			return new Color32 (ToByte (c.r), ToByte (c.g), ToByte (c.b), ToByte (c.a));
		}

		public static implicit operator Color (Color32 c) {
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public static Color32 Lerp (Color32 a, Color32 b, float t) {
			t = Mathf.Clamp01 (t);
			return new Color32 ((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}

		static byte ToByte (float value) {
			return (byte)Math.Round (Mathf.Clamp01 (value) * 255);
		}
	}

	public struct Vector2 {
		public float x, y;
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public Vector2 (float x, float y) {
			this.x = x; this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3 (); } }

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	/// <summary>
	/// Euler angles in degrees, applied as Unity does: z, then x, then y.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Quaternion Euler (float x, float y, float z) {
			double hx = x * Math.PI / 360, hy = y * Math.PI / 360, hz = z * Math.PI / 360;
			double cx = Math.Cos (hx), sx = Math.Sin (hx), cy = Math.Cos (hy), sy = Math.Sin (hy), cz = Math.Cos (hz), sz = Math.Sin (hz);
			return new Quaternion {
				x = (float)(cy * sx * cz + sy * cx * sz),
				y = (float)(sy * cx * cz - cy * sx * sz),
				z = (float)(cy * cx * sz - sy * sx * cz),
				w = (float)(cy * cx * cz + sy * sx * sz)
			};
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles {
			get {
				float[] m = Matrix ();
				return new Vector3 (Degrees (Math.Asin (Math.Clamp (-m[5], -1, 1))), Degrees (Math.Atan2 (m[2], m[8])), Degrees (Math.Atan2 (m[3], m[4])));
			}
		}

		static float Degrees (double radians) {
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}

		// The rotation matrix, row by row.
		internal float[] Matrix () {
			return new[] {
				1 - 2 * (y * y + z * z), 2 * (x * y - w * z), 2 * (x * z + w * y),
				2 * (x * y + w * z), 1 - 2 * (x * x + z * z), 2 * (y * z - w * x),
				2 * (x * z - w * y), 2 * (y * z + w * x), 1 - 2 * (x * x + y * y)
			};
		}
	}

	public struct Matrix4x4 {
		/// <summary>
		/// Unity's Matrix4x4 holds all sixteen entries and its default is all zeros; here the last
		/// row is fixed and a default value has no rows.
		/// </summary>
		float[] rows;	// The top three rows; the last is 0 0 0 1.

		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale) {
			float[] r = rotation.Matrix ();
			float[] s = { scale.x, scale.y, scale.z };
			float[] t = { position.x, position.y, position.z };
			var m = new Matrix4x4 { rows = new float[12] };
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) m.rows[4 * i + j] = r[3 * i + j] * s[j];
				m.rows[4 * i + 3] = t[i];
			}
			return m;
		}

		public Vector3 MultiplyPoint (Vector3 p) {
			float[] m = rows;
			return new Vector3 (m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3], m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7], m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }

		// The shortest turn from current to target, -180 to 180.
		public static float DeltaAngle (float current, float target) {
			// An exact half turn gives -180 here: DeltaAngle (0, 180) is (180 % 360 + 540) % 360 -
			// 180 = -180, where Unity's gives 180.
			return ((target - current) % 360 + 540) % 360 - 180;
		}

		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}
}
