// Stand-in for the XNA Framework 3.1 (not the real library): Matrix (row vectors, right-handed; maths done by System.Numerics).
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Matrix
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;
		public Matrix(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
			float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
		{
			M11 = m11; M12 = m12; M13 = m13; M14 = m14; M21 = m21; M22 = m22; M23 = m23; M24 = m24;
			M31 = m31; M32 = m32; M33 = m33; M34 = m34; M41 = m41; M42 = m42; M43 = m43; M44 = m44;
		}
		internal Matrix(S.Matrix4x4 m) : this(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
			m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44) { }
		internal S.Matrix4x4 N => new S.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);

		public static Matrix Identity => new Matrix(S.Matrix4x4.Identity);
		public Vector3 Right { get => new Vector3(M11, M12, M13); set { M11 = value.X; M12 = value.Y; M13 = value.Z; } }
		public Vector3 Up { get => new Vector3(M21, M22, M23); set { M21 = value.X; M22 = value.Y; M23 = value.Z; } }
		public Vector3 Backward { get => new Vector3(M31, M32, M33); set { M31 = value.X; M32 = value.Y; M33 = value.Z; } }
		public Vector3 Forward { get => -Backward; set => Backward = -value; }
		public Vector3 Translation { get => new Vector3(M41, M42, M43); set { M41 = value.X; M42 = value.Y; M43 = value.Z; } }

		public static Matrix CreateTranslation(Vector3 position) => new Matrix(S.Matrix4x4.CreateTranslation(position.N));
		public static Matrix CreateScale(float scale) => new Matrix(S.Matrix4x4.CreateScale(scale));
		public static Matrix CreateScale(float x, float y, float z) => new Matrix(S.Matrix4x4.CreateScale(x, y, z));
		public static Matrix CreateRotationX(float radians) => new Matrix(S.Matrix4x4.CreateRotationX(radians));
		public static Matrix CreateRotationY(float radians) => new Matrix(S.Matrix4x4.CreateRotationY(radians));
		public static Matrix CreateRotationZ(float radians) => new Matrix(S.Matrix4x4.CreateRotationZ(radians));
		public static Matrix CreateFromAxisAngle(Vector3 axis, float angle) => new Matrix(S.Matrix4x4.CreateFromAxisAngle(axis.N, angle));
		public static Matrix CreateFromQuaternion(Quaternion q) => new Matrix(S.Matrix4x4.CreateFromQuaternion(q.N));
		public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
			=> new Matrix(S.Matrix4x4.CreateLookAt(cameraPosition.N, cameraTarget.N, cameraUpVector.N));
		public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
			=> new Matrix(S.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
		public static Matrix CreateShadow(Vector3 lightDirection, Plane plane) => new Matrix(S.Matrix4x4.CreateShadow(lightDirection.N, plane.N));
		public static Matrix Invert(Matrix m) { S.Matrix4x4.Invert(m.N, out var r); return new Matrix(r); }
		public static Matrix Lerp(Matrix a, Matrix b, float amount) => new Matrix(S.Matrix4x4.Lerp(a.N, b.N, amount));

		/// <summary>
		/// Only multiplication is defined; XNA's Matrix also has +, -, == and !=.
		/// </summary>
		public static Matrix operator *(Matrix a, Matrix b) => new Matrix(a.N * b.N);
	}
}
