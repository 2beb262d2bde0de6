// Stand-in for the XNA Animation Component Library (not the real library): the effect animated mesh parts carry.
using Microsoft.Xna.Framework.Graphics;

namespace Xclna.Xna.Animation
{
    public class BasicPaletteEffect : Effect
    {
        public BasicPaletteEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice, (Effect)null) { }

        public Texture2D Texture { get; set; }
    }
}
