// Stand-in for the XNA Framework 3.1 (not the real library): Vector4 (maths done by System.Numerics).
using System;
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	[Serializable]
	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		public Vector4(Vector3 value, float w) : this(value.X, value.Y, value.Z, w) { }
		internal Vector4(S.Vector4 v) : this(v.X, v.Y, v.Z, v.W) { }
		internal S.Vector4 N => new S.Vector4(X, Y, Z, W);

		public static Vector4 Zero => new Vector4();
		public static Vector4 One => new Vector4(1, 1, 1, 1);
		public static Vector4 Transform(Vector4 v, Matrix m) => new Vector4(S.Vector4.Transform(v.N, m.N));
		public static Vector4 Transform(Vector3 v, Matrix m) => new Vector4(S.Vector4.Transform(v.N, m.N));

		public static Vector4 operator +(Vector4 a, Vector4 b) => new Vector4(a.N + b.N);
		public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.N - b.N);
		public static Vector4 operator -(Vector4 a) => new Vector4(-a.N);
		public static Vector4 operator *(Vector4 a, Vector4 b) => new Vector4(a.N * b.N);
		public static Vector4 operator *(Vector4 a, float s) => new Vector4(a.N * s);
		public static Vector4 operator *(float s, Vector4 a) => a * s;
		public static Vector4 operator /(Vector4 a, float s) => new Vector4(a.N / s);
		public static bool operator ==(Vector4 a, Vector4 b) => a.N == b.N;
		public static bool operator !=(Vector4 a, Vector4 b) => !(a == b);
		public override bool Equals(object obj) => obj is Vector4 v && this == v;
		public override int GetHashCode() => N.GetHashCode();
		public override string ToString() => $"{{X:{X} Y:{Y} Z:{Z} W:{W}}}";
	}
}
