// Plain stand-in for the game engine, not the engine: the vector, rotation, colour and random maths
// that the scripts call (see README.md).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Vector3, whose == operator counts vectors within a tiny distance as equal,
	/// this stub declares no == operator, so the tests compare vectors with Assert.Equal field by
	/// field.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude => x * x + y * y + z * z;

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a - b).sqrMagnitude);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	/// <summary>
	/// This stub has no == operator, unlike Unity's Quaternion, whose == treats nearly equal
	/// rotations as equal.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// identity is internal here, while Unity's Quaternion.identity is public.
		/// </summary>
		internal static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			var n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		/// <summary>Degrees about z, then x, then y.</summary>
		internal static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			var half = degrees * Math.PI / 360;
			var s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>The rotation whose z axis points along forward, with y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			var rad = 180 / Math.PI;
			return Euler((float)(-Math.Atan2(forward.y, flat) * rad), (float)(Math.Atan2(forward.x, forward.z) * rad), 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			var dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				var angle = Math.Acos(dot);
				wa = (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle));
				wb = (float)(Math.Sin(t * angle) / Math.Sin(angle));
			}
			var r = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			var n = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed)
		{
			source = new System.Random(seed);
		}

		/// <summary>min up to max, leaving max out.</summary>
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		/// <summary>min up to max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(source.Next() / (double)(int.MaxValue - 1));
		}
	}
}
