// Stand-in for the XNA Framework 3.1 (not the real library): Vector3 (maths done by System.Numerics).
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Vector3
	{
		public float X, Y, Z;
		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
		public Vector3(float value) : this(value, value, value) { }
		internal Vector3(S.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal S.Vector3 N => new S.Vector3(X, Y, Z);

		/// <summary>
		/// Only Zero, One, UnitY, Up and Right exist; XNA also has UnitX, UnitZ, Down, Left,
		/// Forward and Backward.
		/// </summary>
		public static Vector3 Zero => new Vector3();
		public static Vector3 One => new Vector3(1);
		public static Vector3 UnitY => new Vector3(0, 1, 0);
		public static Vector3 Up => new Vector3(0, 1, 0);
		public static Vector3 Right => new Vector3(1, 0, 0);

		public float Length() => N.Length();
		public void Normalize() => this = Normalize(this);
		public static Vector3 Normalize(Vector3 v) => new Vector3(S.Vector3.Normalize(v.N));
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(S.Vector3.Cross(a.N, b.N));
		public static float Dot(Vector3 a, Vector3 b) => S.Vector3.Dot(a.N, b.N);
		public static float Distance(Vector3 a, Vector3 b) => S.Vector3.Distance(a.N, b.N);
		public static float DistanceSquared(Vector3 a, Vector3 b) => S.Vector3.DistanceSquared(a.N, b.N);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(S.Vector3.Min(a.N, b.N));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(S.Vector3.Max(a.N, b.N));
		public static Vector3 Clamp(Vector3 v, Vector3 min, Vector3 max) => new Vector3(S.Vector3.Clamp(v.N, min.N, max.N));
		public static Vector3 Transform(Vector3 v, Matrix m) => new Vector3(S.Vector3.Transform(v.N, m.N));
		public static Vector3 Transform(Vector3 v, Quaternion q) => new Vector3(S.Vector3.Transform(v.N, q.N));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.X, -a.Y, -a.Z);
		/// <summary>
		/// Only vector times scalar; XNA also has scalar times vector and component-wise Vector3
		/// products.
		/// </summary>
		public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.X * s, a.Y * s, a.Z * s);
		public static Vector3 operator /(Vector3 a, float s) => new Vector3(a.X / s, a.Y / s, a.Z / s);
		public static bool operator ==(Vector3 a, Vector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object obj) => obj is Vector3 v && this == v;
		public override int GetHashCode() => N.GetHashCode();
	}
}
