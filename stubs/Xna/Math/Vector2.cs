// Stand-in for the XNA Framework 3.1 (not the real library): Vector2.
using System;

namespace Microsoft.Xna.Framework
{
	[Serializable]
	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) { X = x; Y = y; }
		public Vector2(float value) : this(value, value) { }
		public static Vector2 Zero => new Vector2();
		public static Vector2 One => new Vector2(1);
		public static Vector2 UnitX => new Vector2(1, 0);
		public static Vector2 UnitY => new Vector2(0, 1);
		public float Length() => (float)Math.Sqrt(X * X + Y * Y);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.X, -a.Y);
		public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.X * b.X, a.Y * b.Y);
		public static Vector2 operator *(Vector2 a, float s) => new Vector2(a.X * s, a.Y * s);
		public static Vector2 operator *(float s, Vector2 a) => a * s;
		public static Vector2 operator /(Vector2 a, float s) => new Vector2(a.X / s, a.Y / s);
		public static bool operator ==(Vector2 a, Vector2 b) => a.X == b.X && a.Y == b.Y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object obj) => obj is Vector2 v && this == v;
		public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 31;
		public override string ToString() => $"{{X:{X} Y:{Y}}}";
	}
}
