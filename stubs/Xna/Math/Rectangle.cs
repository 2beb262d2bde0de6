// Stand-in for the XNA Framework 3.1 (not the real library): Rectangle.
using System;

namespace Microsoft.Xna.Framework
{
	[Serializable]
	public struct Rectangle
	{
		public int X, Y, Width, Height;
		public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
		public int Right => X + Width;
		public int Bottom => Y + Height;
		public bool Contains(int x, int y) => x >= X && x < Right && y >= Y && y < Bottom;
		public static bool operator ==(Rectangle a, Rectangle b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
		public static bool operator !=(Rectangle a, Rectangle b) => !(a == b);
		public override bool Equals(object obj) => obj is Rectangle r && this == r;
		public override int GetHashCode() => X ^ Y * 31 ^ Width * 961 ^ Height * 29791;
		public override string ToString() => $"{{X:{X} Y:{Y} Width:{Width} Height:{Height}}}";
	}
}
