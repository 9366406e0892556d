// Stand-in for the Unity engine's value types and math (UnityEngine): vectors, rotation, rect,
// Mathf and a seedable Random, with the members the game's scripts call.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public static float Distance (Vector2 a, Vector2 b)
		{
			return Mathf.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		/// <summary>The unsigned angle between two directions, 0 to 180 degrees.</summary>
		public static float Angle (Vector2 from, Vector2 to)
		{
			float lengths = Mathf.Sqrt ((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0) {
				return 0;
			}
			float cos = System.Math.Clamp ((from.x * to.x + from.y * to.y) / lengths, -1f, 1f);
			return (float)(System.Math.Acos (cos) * 180 / System.Math.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			// Prints x and y only, to two decimals; Unity's Vector3.ToString also prints z.
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
		}
	}

	/// <summary>Only the Euler angles are kept: nothing in the game turns a move by a rotation.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
		public static int Max (int a, int b) { return System.Math.Max (a, b); }
		public static int Min (int a, int b) { return System.Math.Min (a, b); }
		public static float Clamp01 (float f) { return System.Math.Clamp (f, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		/// <summary>Seeds the generator, for a run that repeats.</summary>
		public static int seed {
			set { generator = new System.Random (value); }
		}

		/// <summary>An integer from min up to, but not including, max.</summary>
		public static int Range (int min, int max)
		{
			// System.Random throws when min is above max, while Unity's integer Random.Range does
			// not throw there.
			return generator.Next (min, max);
		}
	}
}
