// Plain stand-in for the Unity engine: vectors, colours and the random numbers that the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 one {
			get { return new Vector2 (1f, 1f); }
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 v)
		{
			return new Vector2 (-v.x, -v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f)
		{
		}

		public float sqrMagnitude {
			get { return x * x + y * y + z * z; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = (float)Math.Sqrt (d.sqrMagnitude);
			if (distance <= maxDistanceDelta || distance == 0f)
				return target;
			return current + d * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity {
			// Holds no rotation at all; Unity's identity has the components (0, 0, 0, 1).
			get { return new Quaternion (); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f)
		{
		}

		public static Color black {
			get { return new Color (0f, 0f, 0f); }
		}

		public static Color white {
			get { return new Color (1f, 1f, 1f); }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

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
		public static float Log (float f, float p)
		{
			return (float)Math.Log (f, p);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>
		/// The maximum is left out; with max at or below min, min is returned.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}

		/// <summary>
		/// Both ends can be drawn.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value {
			get { return (float)(generator.Next (int.MaxValue) / (double)(int.MaxValue - 1)); }
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}
	}
}
