// Stand-in for Unity's math types (UnityEngine): vectors, quaternions, colours, Mathf, Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float mX, float mY)
		{
			x = mX;
			y = mY;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float mX, float mY, float mZ = 0)
		{
			x = mX;
			y = mY;
			z = mZ;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object mOther) { return mOther is Vector3 && this == (Vector3)mOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float mX, float mY, float mZ, float mW)
		{
			x = mX;
			y = mY;
			z = mZ;
			w = mW;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(Vector3 mAxis, float mDegrees)
		{
			double tmpHalf = mDegrees * Math.PI / 360.0;
			float tmpSin = (float)Math.Sin(tmpHalf);
			return new Quaternion(mAxis.x * tmpSin, mAxis.y * tmpSin, mAxis.z * tmpSin, (float)Math.Cos(tmpHalf));
		}

		/// <summary>
		/// Unity's order: z first, then x, then y.
		/// </summary>
		public static Quaternion Euler(float mX, float mY, float mZ)
		{
			return Axis(new Vector3(0, 1, 0), mY) * Axis(new Vector3(1, 0, 0), mX) * Axis(new Vector3(0, 0, 1), mZ);
		}

		public static Quaternion Euler(Vector3 mEuler) { return Euler(mEuler.x, mEuler.y, mEuler.z); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries of y * x * z, read back into the three angles.
				float tmpSinX = 2 * (w * x - y * z);
				tmpSinX = Math.Max(-1f, Math.Min(1f, tmpSinX));
				double tmpX = Math.Asin(tmpSinX);
				double tmpY, tmpZ;
				if (Math.Abs(tmpSinX) > 0.9999f)
				{
					tmpY = Math.Atan2(2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) * -1;
					tmpZ = 0;
				}
				else
				{
					tmpY = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					tmpZ = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				return new Vector3(Deg(tmpX), Deg(tmpY), Deg(tmpZ));
			}
		}

		static float Deg(double mRad)
		{
			// Angles are rounded to four decimals here, which Unity does not do; as in Unity, they
			// are folded into 0 to 360, so -90 becomes 270.
			double tmpDeg = Math.Round(mRad * 180.0 / Math.PI, 4) % 360.0;
			return (float)(tmpDeg < 0 ? tmpDeg + 360.0 : tmpDeg);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion tmpResult = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(tmpResult.x, tmpResult.y, tmpResult.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float mR, float mG, float mB, float mA = 1f)
		{
			r = mR;
			g = mG;
			b = mB;
			a = mA;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public static Color Lerp(Color c1, Color c2, float t)
		{
			return new Color(c1.r + (c2.r - c1.r) * t, c1.g + (c2.g - c1.g) * t, c1.b + (c2.b - c1.b) * t, c1.a + (c2.a - c1.a) * t);
		}

		/// <summary>
		/// Colors are compared exactly in this stub; Unity's Color == compares approximately, as
		/// Vector4 does.
		/// </summary>
		public static bool operator ==(Color c1, Color c2) { return c1.r == c2.r && c1.g == c2.g && c1.b == c2.b && c1.a == c2.a; }
		public static bool operator !=(Color c1, Color c2) { return !(c1 == c2); }
		public override bool Equals(object mOther) { return mOther is Color && this == (Color)mOther; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }

		public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float f, float mMin, float mMax) { return f < mMin ? mMin : (f > mMax ? mMax : f); }
		public static int Clamp(int i, int mMin, int mMax) { return i < mMin ? mMin : (i > mMax ? mMax : i); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random
	{
		/// <summary>
		/// This stub uses System.Random, so the same InitState seed gives a different sequence from
		/// Unity's generator.
		/// </summary>
		static System.Random generator = new System.Random();

		public static void InitState(int mSeed) { generator = new System.Random(mSeed); }

		/// <summary>
		/// Int range leaves the max out; float range holds both ends.
		/// </summary>
		public static int Range(int mMin, int mMax) { return mMax <= mMin ? mMin : generator.Next(mMin, mMax); }
		public static float Range(float mMin, float mMax) { return mMin + (float)generator.NextDouble() * (mMax - mMin); }
	}
}
