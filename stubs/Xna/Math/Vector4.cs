// Stand-in for the XNA Framework 3.1 (not the real library): Vector4 (maths done by System.Numerics).
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		internal Vector4(S.Vector4 v) : this(v.X, v.Y, v.Z, v.W) { }
		internal S.Vector4 N => new S.Vector4(X, Y, Z, W);

		public static Vector4 Transform(Vector4 v, Matrix m) => new Vector4(S.Vector4.Transform(v.N, m.N));
		public static Vector4 Transform(Vector3 v, Matrix m) => new Vector4(S.Vector4.Transform(v.N, m.N));
	}
}
