// Stand-in for the XNA Framework 3.1 (not the real library): the graphics device (keeps its state, draws nothing), its presentation parameters, viewport and service.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// The device keeps its presentation parameters, viewport, render targets and render state, and
    /// its calls only check arguments and order, so nothing is cleared or drawn.
    /// </summary>
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; } = SurfaceFormat.Color;
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
        public bool IsFullScreen { get; set; }
        public PresentationParameters Clone() => (PresentationParameters)MemberwiseClone();
    }

    public struct Viewport
    {
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public abstract class GraphicsResource : IDisposable
    {
        internal GraphicsResource(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice ?? throw new ArgumentNullException(nameof(graphicsDevice));
        }
        public GraphicsDevice GraphicsDevice { get; }
        public bool IsDisposed { get; private set; }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { IsDisposed = true; }
    }

    public class GraphicsDevice : IDisposable
    {
        readonly RenderTarget2D[] renderTargets = new RenderTarget2D[4];

        /// <summary>
        /// deviceType and renderWindowHandle are ignored, and the parameters are copied, so later
        /// edits to the caller's object don't reach the device.
        /// </summary>
        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
            if (adapter == null) throw new ArgumentNullException(nameof(adapter));
            PresentationParameters = (presentationParameters ?? throw new ArgumentNullException(nameof(presentationParameters))).Clone();
            Viewport = FullViewport(PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight);
        }

        public PresentationParameters PresentationParameters { get; }
        public RenderState RenderState { get; } = new RenderState();
        public Viewport Viewport { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public bool IsDisposed { get; private set; }

        static Viewport FullViewport(int width, int height) => new Viewport { Width = width, Height = height };

        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
            CheckDisposed();
            if (depth < 0 || depth > 1) throw new ArgumentOutOfRangeException(nameof(depth));
        }

        // Setting a target (or null: the back buffer) makes the viewport cover all of it, as XNA does.
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            CheckDisposed();
            if (renderTargetIndex < 0 || renderTargetIndex >= renderTargets.Length) throw new ArgumentOutOfRangeException(nameof(renderTargetIndex));
            if (renderTarget != null && renderTarget.IsDisposed) throw new ObjectDisposedException(nameof(renderTarget));
            if (renderTargetIndex > 0 && renderTarget != null && renderTargets[0] == null)
                throw new InvalidOperationException("Render target 0 must be set before another render target index.");
            renderTargets[renderTargetIndex] = renderTarget;
            if (renderTargetIndex == 0)
                Viewport = renderTarget == null ? FullViewport(PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight)
                    : FullViewport(renderTarget.Width, renderTarget.Height);
        }

        internal bool IsRenderTargetSet(RenderTarget target) => Array.IndexOf(renderTargets, target) >= 0;

        public void ResolveBackBuffer(ResolveTexture2D resolveTarget)
        {
            CheckDisposed();
            if (resolveTarget == null) throw new ArgumentNullException(nameof(resolveTarget));
            if (resolveTarget.Width != PresentationParameters.BackBufferWidth || resolveTarget.Height != PresentationParameters.BackBufferHeight)
                throw new InvalidOperationException("The resolve target must be the size of the back buffer.");
        }

        /// <summary>
        /// Only checks its arguments. For example, offset 2 with 5 points needs at least 7
        /// vertices.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct
        {
            CheckDisposed();
            if (VertexDeclaration == null) throw new InvalidOperationException("A valid vertex declaration must be set on the device before any draw operations may be performed.");
            if (vertexData == null) throw new ArgumentNullException(nameof(vertexData));
            if (primitiveCount <= 0) throw new ArgumentOutOfRangeException(nameof(primitiveCount));
            // A point list takes one vertex per primitive.
            if (vertexOffset < 0 || vertexOffset + primitiveCount > vertexData.Length) throw new ArgumentOutOfRangeException(nameof(vertexOffset));
        }

        void CheckDisposed() { if (IsDisposed) throw new ObjectDisposedException(nameof(GraphicsDevice)); }

        public void Dispose() { IsDisposed = true; }
    }
}
