/*
 * Declares the per-vertex data for particles and the element table that tells the graphics device
 * where each field lies within one 32-byte vertex. Velocity is exposed under the Normal usage and
 * Time under TextureCoordinate, so shaders read them through those semantics.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNAseries2
{
    /// <summary>
    /// Custom vertex structure for drawing particles.
    /// </summary>
    struct ParticleVertex
    {
        public Vector3 Position;
        /// <summary>
        /// Reaches the shader as the Normal element at offset 12.
        /// </summary>
        public Vector3 Velocity;
        /// <summary>
        /// A packed four-byte colour at offset 24, read by the shader as the Color element.
        /// </summary>
        public Color Random;
        /// <summary>
        /// The final four bytes, at offset 28, read as a single-float texture coordinate.
        /// </summary>
        public float Time;

        /// <summary>
        /// Vertices occupy 32 bytes each.
        /// </summary>
        public const int SizeInBytes = 32;


        /// <summary>
        /// Describe the layout of this vertex structure.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0,  0, VertexElementFormat.Vector3,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.Position, 0),

            new VertexElement(0, 12, VertexElementFormat.Vector3,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.Normal, 0),

            new VertexElement(0, 24, VertexElementFormat.Color,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.Color, 0),

            new VertexElement(0, 28, VertexElementFormat.Single,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.TextureCoordinate, 0)
        };
    }
}
