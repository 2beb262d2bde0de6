// Stand-in for the XNA Framework 3.1 (not the real library): the PackedVector namespace (the game only imports it).
namespace Microsoft.Xna.Framework.Graphics.PackedVector
{
	public interface IPackedVector { }
}
