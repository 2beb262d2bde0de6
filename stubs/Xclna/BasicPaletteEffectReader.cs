// Stand-in for the XNA Animation Component Library (not the real library): content reader for BasicPaletteEffect.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Xclna.Xna.Animation.ContentReaders
{
    public class BasicPaletteEffectReader : ContentTypeReader<BasicPaletteEffect>
    {
        protected override BasicPaletteEffect Read(ContentReader input, BasicPaletteEffect existingInstance)
        {
            IGraphicsDeviceService service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            BasicPaletteEffect effect = existingInstance ?? new BasicPaletteEffect(service.GraphicsDevice);
            effect.Texture = input.ReadObject<Texture2D>();
            return effect;
        }
    }
}
