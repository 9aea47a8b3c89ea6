// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// vectors, quaternions, colours, Mathf, Rect, Random, LayerMask.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new(0, 0);
	public static Vector2 one => new(1, 1);
	public static Vector2 down => new(0, -1);
	public static Vector2 right => new(1, 0);
	/// <summary>
	/// Any index other than 0 reads or writes y here. Unity throws IndexOutOfRangeException for
	/// indexes other than 0 and 1.
	/// </summary>
	public float this[int i] { get => i == 0 ? x : y; set { if (i == 0) x = value; else y = value; } }
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => (float)Math.Sqrt(x * x + y * y);
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
	public static Vector2 ClampMagnitude(Vector2 v, float max) => v.sqrMagnitude > max * max ? v.normalized * max : v;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public override bool Equals(object o) => o is Vector2 v && v == this;
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => "(" + Fmt.F(x) + ", " + Fmt.F(y) + ")";
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 down => new(0, -1, 0);
	public static Vector3 left => new(-1, 0, 0);
	public static Vector3 right => new(1, 0, 0);
	public static Vector3 forward => new(0, 0, 1);
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) { Vector3 v = b - a; float m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
	public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	public static float Angle(Vector3 a, Vector3 b)
	{
		float d = (float)Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
		return d < 1e-15f ? 0 : (float)Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
	}
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && v == this;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => "(" + Fmt.F(x) + ", " + Fmt.F(y) + ", " + Fmt.F(z) + ")";
}

internal static class Fmt
{
	public static string F(float v) => v.ToString("F2", CultureInfo.InvariantCulture);
}

// Rotation; Euler angles are applied Z, then X, then Y (degrees), as in Unity.
public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new(0, 0, 0, 1);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		axis = axis.normalized; double h = angle * Math.PI / 360; float s = (float)Math.Sin(h);
		return new(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}
	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

	public static Quaternion Inverse(Quaternion q) { float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w; if (n < 1e-12f) n = 1; return new(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public Quaternion normalized { get { float n = (float)Math.Sqrt(Dot(this, this)); return n < 1e-8f ? identity : new Quaternion(x / n, y / n, z / n, w / n); } }

	public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
	public static Quaternion LookRotation(Vector3 forward, Vector3 up)
	{   // turn forward onto f, then roll about f until up points as close to the wanted up as it can
		Vector3 f = forward.normalized;
		if (f.sqrMagnitude < 1e-10f) return identity;
		Quaternion q = FromToRotation(Vector3.forward, f);
		Vector3 u = Vector3.Cross(f, Vector3.Cross(up, f)), u1 = q * Vector3.up;
		if (u.sqrMagnitude < 1e-10f) return q;
		return AngleAxis(Mathf.Atan2(Vector3.Dot(Vector3.Cross(u1, u), f), Vector3.Dot(u1, u)) * Mathf.Rad2Deg, f) * q;
	}
	public static Quaternion FromToRotation(Vector3 from, Vector3 to)
	{
		Vector3 a = from.normalized, b = to.normalized;
		float d = Vector3.Dot(a, b);
		if (d > 0.999999f) return identity;
		Vector3 axis = Vector3.Cross(a, b);
		if (d < -0.999999f) { axis = Vector3.Cross(Vector3.right, a); if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a); return AngleAxis(180, axis); }
		return AngleAxis(Vector3.Angle(a, b), axis);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new(q.x, q.y, q.z);
		Vector3 t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public override bool Equals(object o) => o is Quaternion q && q == this;
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => "(" + Fmt.F(x) + ", " + Fmt.F(y) + ", " + Fmt.F(z) + ", " + Fmt.F(w) + ")";
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public static Color white => new(1, 1, 1);
	public static Color red => new(1, 0, 0);
	public static bool operator ==(Color x, Color y) => Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f;
	public static bool operator !=(Color x, Color y) => !(x == y);
	public override bool Equals(object o) => o is Color c && c == this;
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public static class Mathf
{
	public const float PI = (float)Math.PI;
	public const float Rad2Deg = 180f / PI;
	public static float Abs(float f) => Math.Abs(f);
	/// <summary>
	/// Only int overloads of Min and Max exist here, unlike Unity, which also has float and
	/// params-array forms.
	/// </summary>
	public static int Min(int a, int b) => a < b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0, 1);
	public static float Floor(float f) => (float)Math.Floor(f);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Log(float f, float p) => (float)Math.Log(f, p);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sign(float f) => f >= 0 ? 1 : -1;
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new(xmin, ymin, xmax - xmin, ymax - ymin);
	public float yMin => y;
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

// Seeded random numbers (EngineHost.Reset seeds it with 1 so runs repeat).
public static class Random
{
	/// <summary>
	/// Starts with seed 1, so sequences repeat from run to run, unlike Unity, which picks a random
	/// seed at startup. The numbers drawn for a given seed also differ from Unity's.
	/// </summary>
	static System.Random rng = new System.Random(1);
	public static void InitState(int seed) { rng = new System.Random(seed); }
	// Integer in [min, max) (min when they are equal).
	public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;
	// Float in [min, max], both ends included.
	public static float Range(float min, float max) => min + (max - min) * value;
	public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
}

public struct LayerMask
{
	public int value;
	public static implicit operator int(LayerMask m) => m.value;
	public static implicit operator LayerMask(int v) => new LayerMask { value = v };
}
