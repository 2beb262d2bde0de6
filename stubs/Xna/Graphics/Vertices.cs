// Stand-in for the XNA Framework 3.1 (not the real library): vertex elements and vertex declarations.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct VertexElement
    {
        /// <summary>
        /// Every argument is discarded; XNA's VertexElement keeps them as properties.
        /// </summary>
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex) { }
    }

    public class VertexDeclaration : GraphicsResource
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) : base(graphicsDevice)
        {
            if (elements == null) throw new ArgumentNullException(nameof(elements));
            if (elements.Length == 0) throw new ArgumentException("A vertex declaration needs at least one element.", nameof(elements));
        }
    }
}
