// Stand-in for the XNA Framework 3.1 (not the real library): Quaternion (maths done by System.Numerics).
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Quaternion
	{
		public float X, Y, Z, W;
		public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		internal Quaternion(S.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
		internal S.Quaternion N => new S.Quaternion(X, Y, Z, W);

		public static Quaternion Identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle) => new Quaternion(S.Quaternion.CreateFromAxisAngle(axis.N, angle));
		public static Quaternion CreateFromRotationMatrix(Matrix m) => new Quaternion(S.Quaternion.CreateFromRotationMatrix(m.N));

		/// <summary>
		/// Only * is defined; XNA's Quaternion also has +, -, == and Normalize.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
	}
}
