// Stand-in for the XNA Framework 3.1 (not the real library): Rectangle.
namespace Microsoft.Xna.Framework
{
	public struct Rectangle
	{
		public int X, Y, Width, Height;
		public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
		public int Right => X + Width;
		public int Bottom => Y + Height;
		public bool Contains(int x, int y) => x >= X && x < Right && y >= Y && y < Bottom;
	}
}
