// Stand-in for the XNA Framework 3.1 (not the real library): Vector2.
namespace Microsoft.Xna.Framework
{
	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) { X = x; Y = y; }
		public static Vector2 Zero => new Vector2();

		public static Vector2 operator -(Vector2 a) => new Vector2(-a.X, -a.Y);
		public static Vector2 operator *(Vector2 a, float s) => new Vector2(a.X * s, a.Y * s);
	}
}
