// Stand-in for UnityEngine: Mathf, vectors and colours.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Abs(float f) => Math.Abs(f);

		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Round(float f) => (float)Math.Round(f);

		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static int Min(int a, int b) => a < b ? a : b;

		public static int Max(int a, int b) => a > b ? a : b;

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>
		/// Each channel is compared exactly in this stub, while Unity's Color equality goes through
		/// its Vector4 comparison, which accepts tiny differences.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;

		public static bool operator !=(Color x, Color y) => !(x == y);

		public override bool Equals(object other) => other is Color c && this == c;

		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}
}
