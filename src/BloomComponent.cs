/*
 * Copies the finished back buffer into a texture, then makes four full-screen passes. The first
 * keeps pixels above BloomThreshold in a half-size target. The next two blur horizontally into the
 * second target and then vertically back into the first. The last blends that blur with the copied
 * frame onto the back buffer. The two half-size targets take turns as source and destination.
 * Settings is read afresh on every Draw, so replacing it changes the next frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// Bloom post-process: takes the finished frame, keeps its bright parts, blurs them at half
    /// resolution and adds them back over the frame.
    /// </summary>
    public class BloomComponent : DrawableGameComponent
    {
        // Taps of the blur filter: the centre plus pairs on either side.
        const int SampleCount = 15;

        SpriteBatch spriteBatch;
        Effect bloomExtractEffect;
        Effect bloomCombineEffect;
        Effect gaussianBlurEffect;
        ResolveTexture2D resolveTarget;
        RenderTarget2D renderTarget1;
        RenderTarget2D renderTarget2;

        public BloomSettings Settings { get; set; } = BloomSettings.PresetSettings[0];

        public BloomComponent(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            bloomExtractEffect = LoadEffect("Content/BloomExtract");
            bloomCombineEffect = LoadEffect("Content/BloomCombine");
            gaussianBlurEffect = LoadEffect("Content/GaussianBlur");

            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            int width = pp.BackBufferWidth;
            int height = pp.BackBufferHeight;
            // Sized and formatted like the back buffer so the whole frame is copied into it.
            resolveTarget = new ResolveTexture2D(GraphicsDevice, width, height, 1, pp.BackBufferFormat);

            // The blur runs at half resolution: cheaper, and it widens the glow.
            renderTarget1 = new RenderTarget2D(GraphicsDevice, width / 2, height / 2, 1,
                pp.BackBufferFormat, pp.MultiSampleType, pp.MultiSampleQuality);
            // Odd sizes round down, e.g. a width of 1281 gives targets 640 wide.
            renderTarget2 = new RenderTarget2D(GraphicsDevice, width / 2, height / 2, 1,
                pp.BackBufferFormat, pp.MultiSampleType, pp.MultiSampleQuality);
        }

        Effect LoadEffect(string assetName)
        {
            Effect effect = Game.Content.Load<Effect>(assetName);
            // The technique is named by the text after the first '/', so "Content/BloomExtract"
            // selects "BloomExtract"; with no '/', IndexOf gives -1 and the whole name is used.
            effect.CurrentTechnique = effect.Techniques[assetName.Substring(assetName.IndexOf('/') + 1)];
            return effect;
        }

        protected override void UnloadContent()
        {
            // The effects belong to the game's ContentManager, so only the objects created here
            // are disposed.
            spriteBatch.Dispose();
            resolveTarget.Dispose();
            renderTarget1.Dispose();
            renderTarget2.Dispose();
        }

        public override void Draw(GameTime gameTime)
        {
            // Must come before anything else draws to the back buffer this frame; the copy also
            // serves as BaseTexture in the final pass.
            GraphicsDevice.ResolveBackBuffer(resolveTarget);

            bloomExtractEffect.Parameters["BloomThreshold"].SetValue(Settings.BloomThreshold);
            DrawFullscreenQuad(resolveTarget, renderTarget1, bloomExtractEffect);

            // Horizontal pass: offsets step one half-size texel along X. Both targets share a
            // size, so renderTarget1's width also fits renderTarget2.
            SetBlurParameters(1f / renderTarget1.Width, 0);
            DrawFullscreenQuad(renderTarget1.GetTexture(), renderTarget2, gaussianBlurEffect);

            SetBlurParameters(0, 1f / renderTarget1.Height);
            DrawFullscreenQuad(renderTarget2.GetTexture(), renderTarget1, gaussianBlurEffect);

            EffectParameterCollection parameters = bloomCombineEffect.Parameters;
            parameters["BloomIntensity"].SetValue(Settings.BloomIntensity);
            parameters["BaseIntensity"].SetValue(Settings.BaseIntensity);
            parameters["BloomSaturation"].SetValue(Settings.BloomSaturation);
            parameters["BaseSaturation"].SetValue(Settings.BaseSaturation);
            parameters["BaseTexture"].SetValue(resolveTarget);
            // A null target draws to the back buffer; renderTarget1 now holds the blur in both
            // directions.
            DrawFullscreenQuad(renderTarget1.GetTexture(), null, bloomCombineEffect);
        }

        // Draws texture over the whole of renderTarget (null: the back buffer) through effect.
        void DrawFullscreenQuad(Texture2D texture, RenderTarget2D renderTarget, Effect effect)
        {
            GraphicsDevice.SetRenderTarget(0, renderTarget);
            // Read after switching targets so the quad fills the current target.
            Viewport viewport = GraphicsDevice.Viewport;

            // Immediate mode lets the effect's pass replace the sprite shader for the draw.
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
            effect.Begin();
            effect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(texture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            spriteBatch.End();
            effect.CurrentTechnique.Passes[0].End();
            effect.End();

            // Restores the back buffer before the next pass calls GetTexture on this target.
            GraphicsDevice.SetRenderTarget(0, null);
        }

        // Weights and offsets of a one-dimensional Gaussian along (dx, dy), one texel apart.
        void SetBlurParameters(float dx, float dy)
        {
            float[] weights = new float[SampleCount];
            Vector2[] offsets = new Vector2[SampleCount];

            // Seven loop iterations fill indices 1 to 14 in pairs, with the centre weight at index
            // 0.
            weights[0] = ComputeGaussian(0);
            float total = weights[0];

            // Each pair samples between two texels (offset i*2 + 1.5), so the linear filter
            // averages both and 15 taps cover 29 texels.
            for (int i = 0; i < SampleCount / 2; i++)
            {
                float weight = ComputeGaussian(i + 1);
                weights[i * 2 + 1] = weight;
                weights[i * 2 + 2] = weight;
                total += weight * 2;

                // With dx = 1/640, the last pair (i = 6) samples at ±13.5 texels, i.e. ±13.5/640
                // in texture units.
                Vector2 delta = new Vector2(dx, dy) * (i * 2 + 1.5f);
                offsets[i * 2 + 1] = delta;
                offsets[i * 2 + 2] = -delta;
            }

            // Dividing by the total makes the 15 weights sum to 1, which keeps overall brightness;
            // the constant factor in ComputeGaussian cancels here.
            for (int i = 0; i < SampleCount; i++)
                weights[i] /= total;

            gaussianBlurEffect.Parameters["SampleWeights"].SetValue(weights);
            gaussianBlurEffect.Parameters["SampleOffsets"].SetValue(offsets);
        }

        float ComputeGaussian(float n)
        {
            float theta = Settings.BlurAmount;
            // Normal density with standard deviation BlurAmount; for θ = 4 and n = 1,
            // exp(−1/32)/(√(2π)·4) ≈ 0.969/10.03 ≈ 0.097.
            return (float)(Math.Exp(-(n * n) / (2 * theta * theta)) / (Math.Sqrt(2 * Math.PI) * theta));
        }
    }
}
