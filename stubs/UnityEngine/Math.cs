// Stand-in for Unity's value types and maths (Vector2, Vector3, Quaternion, Color, Color32, Rect,
// Bounds, Mathf, Random), with the members the game's scripts call. Rotations follow Unity's
// convention (Euler angles in degrees, applied Z, then X, then Y).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0.0f, 0.0f); }
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0.0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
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

		public static Vector3 zero
		{
			get { return new Vector3(0.0f, 0.0f, 0.0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1.0f, 1.0f, 1.0f); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = mAxis(1, 0, 0, x);
			Quaternion qy = mAxis(0, 1, 0, y);
			Quaternion qz = mAxis(0, 0, 1, z);
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		static Quaternion mAxis(float ax, float ay, float az, float degrees)
		{
			double lHalf = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(lHalf);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(lHalf));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2.0 * (y * z - w * x);
				double lX;
				double lY;
				double lZ;
				if (Math.Abs(m12) < 0.99999)
				{
					lX = Math.Asin(-m12);
					lY = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
					lZ = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				}
				else
				{
					lX = m12 < 0 ? Math.PI / 2.0 : -Math.PI / 2.0;
					lY = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
					lZ = 0.0;
				}
				return new Vector3(mDegrees(lX), mDegrees(lY), mDegrees(lZ));
			}
		}

		static float mDegrees(double radians)
		{
			double lDegrees = radians * 180.0 / Math.PI;
			lDegrees %= 360.0;
			if (lDegrees < 0.0)
			{
				lDegrees += 360.0;
			}
			return (float)lDegrees;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0.0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float lLength = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return lLength > 0.0f ? new Quaternion(q.x / lLength, q.y / lLength, q.z / lLength, q.w / lLength) : identity;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0.0f) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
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

		public static Color black { get { return new Color(0.0f, 0.0f, 0.0f, 1.0f); } }
		public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }
		public static Color red { get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); } }
		public static Color yellow { get { return new Color(1.0f, 0.92156863f, 0.015686275f, 1.0f); } }
		public static Color cyan { get { return new Color(0.0f, 1.0f, 1.0f, 1.0f); } }
		public static Color magenta { get { return new Color(1.0f, 0.0f, 1.0f, 1.0f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1.0f); } }

		/// <summary>
		/// This compares each channel exactly, whereas Unity's Color equality treats colours that
		/// differ by a tiny amount as equal.
		/// </summary>
		public static bool operator ==(Color x, Color y)
		{
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator !=(Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return other is Color && this == (Color)other;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)Math.Round(Mathf.Clamp01(c.r) * 255), (byte)Math.Round(Mathf.Clamp01(c.g) * 255), (byte)Math.Round(Mathf.Clamp01(c.b) * 255), (byte)Math.Round(Mathf.Clamp01(c.a) * 255));
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255.0f, c.g / 255.0f, c.b / 255.0f, c.a / 255.0f);
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0.0f, 1.0f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2.0f * t * t * t + 3.0f * t * t;
			return to * t + from * (1.0f - t);
		}
	}

	// One seeded generator for the whole run, so that a run repeats from the same input.
	public static class Random
	{
		/// <summary>
		/// The seed is fixed at 1 here, whereas Unity seeds its generator with a different value on
		/// each run.
		/// </summary>
		internal static System.Random pGenerator = new System.Random(1);

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so this never returns max itself, whereas Unity's float
			// Range can return max.
			return min + (float)pGenerator.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			return min < max ? pGenerator.Next(min, max) : pGenerator.Next(max + 1, min + 1);
		}
	}
}
