// Stand-in for the XNA Framework 3.1 (not the real library): the one graphics adapter and its capabilities.
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// GetCapabilities ignores the device type and always reports shader model 3.0 for vertex and
    /// pixel shaders.
    /// </summary>
    public sealed class GraphicsAdapter
    {
        GraphicsAdapter() { }
        public static GraphicsAdapter DefaultAdapter { get; } = new GraphicsAdapter();
        public static ReadOnlyCollection<GraphicsAdapter> Adapters { get; } = new ReadOnlyCollection<GraphicsAdapter>(new[] { DefaultAdapter });
        public string Description => "XNA 3.1 stand-in adapter (nothing is drawn)";
        public GraphicsDeviceCapabilities GetCapabilities(DeviceType deviceType) => new GraphicsDeviceCapabilities();
    }

    public sealed class GraphicsDeviceCapabilities
    {
        internal GraphicsDeviceCapabilities() { }
        public ShaderProfile MaxVertexShaderProfile => ShaderProfile.VS_3_0;
        public ShaderProfile MaxPixelShaderProfile => ShaderProfile.PS_3_0;
    }
}
