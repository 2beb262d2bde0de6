// Stand-in for the XNA Framework 3.1 (not the real library): textures and render targets (size and format kept, no pixels).
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture : GraphicsResource
    {
        internal Texture(GraphicsDevice graphicsDevice, int numberLevels) : base(graphicsDevice)
        {
            if (numberLevels < 0) throw new ArgumentOutOfRangeException(nameof(numberLevels));
        }

        internal static void CheckSize(int size, string name)
        {
            if (size <= 0) throw new ArgumentOutOfRangeException(name);
        }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// usage and format are dropped; XNA's Texture2D keeps its Format and pixel data, while
        /// this one keeps only Width and Height.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
            : base(graphicsDevice, numberLevels)
        {
            CheckSize(width, nameof(width));
            CheckSize(height, nameof(height));
            Width = width;
            Height = height;
        }
        public int Width { get; }
        public int Height { get; }
    }

    public class TextureCube : Texture
    {
        public TextureCube(GraphicsDevice graphicsDevice, int edgeLength, int numberLevels, TextureUsage usage, SurfaceFormat format)
            : base(graphicsDevice, numberLevels)
        {
            CheckSize(edgeLength, nameof(edgeLength));
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(graphicsDevice, width, height, numberLevels, TextureUsage.None, format) { }
    }

    public abstract class RenderTarget : GraphicsResource
    {
        /// <summary>
        /// multiSampleType and multiSampleQuality are ignored here, whereas XNA's RenderTarget
        /// reports them back as properties.
        /// </summary>
        internal RenderTarget(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
            : base(graphicsDevice)
        {
            Texture.CheckSize(width, nameof(width));
            Texture.CheckSize(height, nameof(height));
            if (numberLevels < 0) throw new ArgumentOutOfRangeException(nameof(numberLevels));
            Width = width;
            Height = height;
            Format = format;
        }
        public int Width { get; }
        public int Height { get; }
        public SurfaceFormat Format { get; }
    }

    public class RenderTarget2D : RenderTarget
    {
        Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
            : base(graphicsDevice, width, height, numberLevels, format, multiSampleType, multiSampleQuality) { }

        // The texture holding what was rendered; as in XNA it cannot be taken while the target is still set.
        public Texture2D GetTexture()
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(RenderTarget2D));
            if (GraphicsDevice.IsRenderTargetSet(this))
                throw new InvalidOperationException("The render target must not be set on the device when calling GetTexture.");
            return texture ??= new Texture2D(GraphicsDevice, Width, Height, 1, TextureUsage.None, Format);
        }

        protected override void Dispose(bool disposing)
        {
            texture?.Dispose();
            base.Dispose(disposing);
        }
    }
}
