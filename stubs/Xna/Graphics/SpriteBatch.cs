// Stand-in for the XNA Framework 3.1 (not the real library): SpriteBatch (checks calls as XNA does, sets the sprite render states, draws nothing).
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Tracks Begin/End pairing and the chosen modes, and each Draw checks only them and the
    /// texture; Texture sort mode is accepted but orders nothing.
    /// </summary>
    public class SpriteBatch : GraphicsResource
    {
        bool inBeginEnd;
        SpriteBlendMode blendMode;
        SpriteSortMode sortMode;
        RenderState savedState;

        public SpriteBatch(GraphicsDevice graphicsDevice) : base(graphicsDevice) { }

        public void Begin() => Begin(SpriteBlendMode.AlphaBlend);
        public void Begin(SpriteBlendMode blendMode) => Begin(blendMode, SpriteSortMode.Deferred, SaveStateMode.None);

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            if (inBeginEnd) throw new InvalidOperationException("Begin cannot be called again until End has been successfully called.");
            inBeginEnd = true;
            this.blendMode = blendMode;
            this.sortMode = sortMode;
            savedState = stateMode == SaveStateMode.SaveState ? GraphicsDevice.RenderState.Save() : null;
            if (sortMode == SpriteSortMode.Immediate) SetRenderStates();
        }

        // Batched modes set the sprite states when they flush at End; SaveState puts the saved ones back after.
        public void End()
        {
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called before End can be called.");
            inBeginEnd = false;
            if (sortMode != SpriteSortMode.Immediate) SetRenderStates();
            if (savedState != null) GraphicsDevice.RenderState.Restore(savedState);
            savedState = null;
        }

        void SetRenderStates()
        {
            RenderState rs = GraphicsDevice.RenderState;
            rs.CullMode = CullMode.CullCounterClockwiseFace;
            rs.DepthBufferEnable = false;
            // None turns both blending and alpha testing off and leaves the blend factors as they
            // were.
            rs.AlphaBlendEnable = rs.AlphaTestEnable = blendMode != SpriteBlendMode.None;
            if (blendMode == SpriteBlendMode.None) return;
            rs.BlendFunction = BlendFunction.Add;
            rs.SourceBlend = Blend.SourceAlpha;
            rs.DestinationBlend = blendMode == SpriteBlendMode.Additive ? Blend.One : Blend.InverseSourceAlpha;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color) => Check(texture);
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) => Check(texture);
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color) => Check(texture);
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, SpriteEffects effects, float layerDepth) => Check(texture);

        void Check(Texture2D texture)
        {
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called successfully before a Draw can be called.");
            if (texture == null) throw new ArgumentNullException(nameof(texture));
        }
    }
}
