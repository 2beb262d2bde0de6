// Stand-in for the XNA Framework 3.1 (not the real library): the device render states, kept and read back.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Restore copies every public property back from a saved memberwise copy, so a property added
    /// here is restored with no further code.
    /// </summary>
    public class RenderState
    {
        internal RenderState() { }
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
        public bool DepthBufferEnable { get; set; } = true;
        public bool DepthBufferWriteEnable { get; set; } = true;
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public Blend AlphaSourceBlend { get; set; } = Blend.One;
        public Blend AlphaDestinationBlend { get; set; } = Blend.Zero;
        public BlendFunction BlendFunction { get; set; } = BlendFunction.Add;
        public CullMode CullMode { get; set; } = CullMode.CullCounterClockwiseFace;
        public bool PointSpriteEnable { get; set; }

        internal RenderState Save() => (RenderState)MemberwiseClone();
        internal void Restore(RenderState saved)
        {
            foreach (var p in typeof(RenderState).GetProperties()) p.SetValue(this, p.GetValue(saved));
        }
    }
}
