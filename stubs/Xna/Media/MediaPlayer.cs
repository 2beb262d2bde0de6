// Stand-in for the XNA Framework 3.1 (not the real library): the game imports this namespace but calls nothing in it.
namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer { }
}
