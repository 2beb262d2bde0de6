// Stand-in for the XNA Framework 3.1 (not the real library): the graphics enumerations, with the members used.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Members count up from zero, so their numbers differ from XNA's and casts to or from int give
    /// other values.
    /// </summary>
    public enum Blend { Zero, One, SourceColor, InverseSourceColor, SourceAlpha, InverseSourceAlpha, DestinationAlpha, DestinationColor }
    public enum BlendFunction { Add, Min }
    public enum CullMode { None, CullCounterClockwiseFace }
    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate, Texture }
    public enum SaveStateMode { None, SaveState }
    public enum SpriteEffects { None }
    public enum SurfaceFormat { Color }
    public enum MultiSampleType { None }
    public enum ShaderProfile { PS_2_0, PS_3_0, VS_3_0 }
    public enum DeviceType { Hardware, Reference }
    public enum TextureUsage { None }
    public enum CompilerOptions { None }
    public enum PrimitiveType { PointList }
    public enum VertexElementFormat { Single, Vector3, Color }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, Normal, Color, TextureCoordinate }
    [Flags] public enum ClearOptions { Target = 1, DepthBuffer = 2 }
}
