// Stand-in for the game engine (UnityEngine): vectors, rotations, colours, rects, rays and Mathf,
// with only the members that src/ calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float pfX, float pfY)
		{
			x = pfX;
			y = pfY;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public Vector2 normalized
		{
			get { float lf = magnitude; return lf > 1E-05f ? new Vector2(x / lf, y / lf) : zero; }
		}

		public static float Distance(Vector2 pA, Vector2 pB) { return (pA - pB).magnitude; }

		public static Vector2 Lerp(Vector2 pA, Vector2 pB, float pfT)
		{
			pfT = Mathf.Clamp01(pfT);
			return new Vector2(pA.x + (pB.x - pA.x) * pfT, pA.y + (pB.y - pA.y) * pfT);
		}

		public static Vector2 MoveTowards(Vector2 pCurrent, Vector2 pTarget, float pfMaxDelta)
		{
			return Vector3.MoveTowards(pCurrent, pTarget, pfMaxDelta);
		}

		public static Vector2 operator +(Vector2 pA, Vector2 pB) { return new Vector2(pA.x + pB.x, pA.y + pB.y); }
		public static Vector2 operator -(Vector2 pA, Vector2 pB) { return new Vector2(pA.x - pB.x, pA.y - pB.y); }
		public static Vector2 operator -(Vector2 pA) { return new Vector2(-pA.x, -pA.y); }
		public static Vector2 operator *(Vector2 pA, float pf) { return new Vector2(pA.x * pf, pA.y * pf); }
		public static Vector2 operator /(Vector2 pA, float pf) { return new Vector2(pA.x / pf, pA.y / pf); }
		public static implicit operator Vector3(Vector2 pV) { return new Vector3(pV.x, pV.y, 0f); }
		public static implicit operator Vector2(Vector3 pV) { return new Vector2(pV.x, pV.y); }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float pfX, float pfY, float pfZ)
		{
			x = pfX;
			y = pfY;
			z = pfZ;
		}

		public Vector3(float pfX, float pfY) : this(pfX, pfY, 0f)
		{
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get { float lf = magnitude; return lf > 1E-05f ? this / lf : zero; }
		}

		public static float Distance(Vector3 pA, Vector3 pB) { return (pA - pB).magnitude; }
		public static Vector3 Scale(Vector3 pA, Vector3 pB) { return new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z); }

		public static Vector3 Lerp(Vector3 pA, Vector3 pB, float pfT)
		{
			return pA + (pB - pA) * Mathf.Clamp01(pfT);
		}

		public static Vector3 MoveTowards(Vector3 pCurrent, Vector3 pTarget, float pfMaxDelta)
		{
			Vector3 lv3 = pTarget - pCurrent;
			float lf = lv3.magnitude;
			return lf <= pfMaxDelta || lf == 0f ? pTarget : pCurrent + lv3 / lf * pfMaxDelta;
		}

		public static Vector3 operator +(Vector3 pA, Vector3 pB) { return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z); }
		public static Vector3 operator -(Vector3 pA, Vector3 pB) { return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z); }
		public static Vector3 operator -(Vector3 pA) { return new Vector3(-pA.x, -pA.y, -pA.z); }
		public static Vector3 operator *(Vector3 pA, float pf) { return new Vector3(pA.x * pf, pA.y * pf, pA.z * pf); }
		public static Vector3 operator /(Vector3 pA, float pf) { return new Vector3(pA.x / pf, pA.y / pf, pA.z / pf); }
		public static bool operator ==(Vector3 pA, Vector3 pB) { return (pA - pB).magnitude < 1E-05f; }
		public static bool operator !=(Vector3 pA, Vector3 pB) { return !(pA == pB); }
		public override bool Equals(object pOther) { return pOther is Vector3 && this == (Vector3)pOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float pfX, float pfY, float pfZ, float pfW)
		{
			x = pfX;
			y = pfY;
			z = pfZ;
			w = pfW;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float pfAngle, Vector3 pv3Axis)
		{
			float lfHalf = pfAngle * Mathf.Deg2Rad / 2f;
			Vector3 lv3 = pv3Axis.normalized * (float)Math.Sin(lfHalf);
			return new Quaternion(lv3.x, lv3.y, lv3.z, (float)Math.Cos(lfHalf));
		}

		public static Quaternion Euler(float pfX, float pfY, float pfZ)
		{
			// Only the turn about z is used: pfX and pfY are ignored, whereas Unity combines all
			// three angles.
			return AngleAxis(pfZ, Vector3.forward);
		}

		/// <summary>Only the turn about z is kept: the game is flat.</summary>
		public Vector3 eulerAngles
		{
			// The result runs from -360 to 360, where Unity gives 0 to 360. AngleAxis(-90) has z =
			// -0.707 and w = 0.707, so Atan2 gives -45 and -90 comes back, where Unity returns
			// 270.
			get { return new Vector3(0f, 0f, 2f * (float)Math.Atan2(z, w) * Mathf.Rad2Deg); }
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sqrt(float pf) { return (float)Math.Sqrt(pf); }
		public static float Sin(float pf) { return (float)Math.Sin(pf); }
		public static float Cos(float pf) { return (float)Math.Cos(pf); }
		public static float Atan2(float pfY, float pfX) { return (float)Math.Atan2(pfY, pfX); }
		public static float Abs(float pf) { return Math.Abs(pf); }
		public static float Clamp01(float pf) { return pf < 0f ? 0f : (pf > 1f ? 1f : pf); }
		public static float Sign(float pf) { return pf >= 0f ? 1f : -1f; }
		public static int RoundToInt(float pf) { return (int)Math.Round(pf); }

		public static float Lerp(float pfA, float pfB, float pfT)
		{
			return pfA + (pfB - pfA) * Clamp01(pfT);
		}

		public static float MoveTowards(float pfCurrent, float pfTarget, float pfMaxDelta)
		{
			return Math.Abs(pfTarget - pfCurrent) <= pfMaxDelta ? pfTarget : pfCurrent + Math.Sign(pfTarget - pfCurrent) * pfMaxDelta;
		}

		public static float MoveTowardsAngle(float pfCurrent, float pfTarget, float pfMaxDelta)
		{
			float lfDelta = ((pfTarget - pfCurrent) % 360f + 540f) % 360f - 180f;
			// Unity returns pfTarget itself when the shortest turn is within pfMaxDelta, but here
			// current plus that turn comes back. From 350 to 10 with pfMaxDelta 30, the delta is
			// 20, so this returns 370 where Unity gives 10.
			return MoveTowards(pfCurrent, pfCurrent + lfDelta, pfMaxDelta);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pfR, float pfG, float pfB, float pfA)
		{
			r = pfR;
			g = pfG;
			b = pfB;
			a = pfA;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float pfX, float pfY, float pfWidth, float pfHeight)
		{
			x = pfX;
			y = pfY;
			width = pfWidth;
			height = pfHeight;
		}

		public Rect(Vector2 pv2Position, Vector2 pv2Size) : this(pv2Position.x, pv2Position.y, pv2Size.x, pv2Size.y)
		{
		}

		public bool Contains(Vector2 pv2Point)
		{
			return pv2Point.x >= x && pv2Point.x < x + width && pv2Point.y >= y && pv2Point.y < y + height;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 pv3Origin, Vector3 pv3Direction)
		{
			origin = pv3Origin;
			direction = pv3Direction;
		}
	}
}
