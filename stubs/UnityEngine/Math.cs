// A stand-in for the Unity engine's math types: only the members this project calls, computed with
// System.Numerics. It leaves out the rest of their members.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new(x, y, z);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
		public static Vector3 operator *(float d, Vector3 a) => new(a.n * d);
		public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.n, b.n);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t)));
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			N.Vector3 from = a.normalized.n, to = b.normalized.n;
			float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(from, to), -1, 1)), sin = MathF.Sin(angle);
			if (!(sin > 1e-5f)) return Lerp(a, b, t);
			return new((from * MathF.Sin((1 - t) * angle) + to * MathF.Sin(t * angle)) / sin * float.Lerp(a.n.Length(), b.n.Length(), t));
		}
		public Vector3 normalized { get { float length = n.Length(); return length > 1e-5f ? new(n / length) : new(); } }
		public void Normalize() => this = normalized;
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(axis.normalized.n, angle * MathF.PI / 180));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new(N.Vector3.Transform(point.n, rotation.q));
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 m;
		public Vector3 MultiplyPoint(Vector3 point) => new(N.Vector3.Transform(point.n, m));
		public Vector3 MultiplyVector(Vector3 vector) => new(N.Vector3.TransformNormal(vector.n, m));
	}

	public static class Mathf
	{
		public static float Log(float f) => MathF.Log(f);
		public static float Exp(float power) => MathF.Exp(power);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
	}
}
