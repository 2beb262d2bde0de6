// Stand-in for the XNA Framework 3.1 (not the real library): Color (RGBA bytes).
namespace Microsoft.Xna.Framework.Graphics
{
	/// <summary>
	/// ToVector4 scales each byte by 1/255, so 128 gives about 0.502.
	/// </summary>
	public struct Color
	{
		public byte R, G, B, A;
		public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
		public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
		public Vector4 ToVector4() => new Vector4(R / 255f, G / 255f, B / 255f, A / 255f);

		public static Color White => new Color(255, 255, 255);
		public static Color Black => new Color(0, 0, 0);
		public static Color Gray => new Color(128, 128, 128);
		public static Color DarkGray => new Color(169, 169, 169);
		public static Color LightGray => new Color(211, 211, 211);
	}
}
