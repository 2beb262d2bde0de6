/*
 * Sets up a dense, short-lived glow effect: up to 1000 tiny particles, each living exactly one
 * second. They barely move, take a tenth of their emitter's velocity, drift along +Z and are drawn
 * with additive blending. The ParticleSystem base class takes these values through
 * InitializeSettings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// パーティクルシステム.
    /// </summary>
    class GaoParticleSystem : ParticleSystem
    {
        public GaoParticleSystem(Microsoft.Xna.Framework.Game game,
        ContentManager content)
            : base(game, content)
        {

        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/goa";

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(1);

            // Zero randomness gives every particle exactly the one-second lifetime.
            settings.DurationRandomness = 0;

            //エミッターの初速
            settings.EmitterVelocitySensitivity = 0.1f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0.1f;

            settings.MinVerticalVelocity = 0.1f;
            settings.MaxVerticalVelocity = 0.1f;

            // This gravity pushes along +Z, not down the Y axis.
            settings.Gravity = new Vector3(0, 0, 1);

            //設定可能な色に関するプロパティ
            settings.MinColor = new Color(64, 96, 128, 255);
            // The alpha of MaxColor (128) is below that of MinColor (255), so the brighter end of
            // the colour range is also more transparent.
            settings.MaxColor = new Color(255, 255, 255, 128);

            //回転は書けないので速度は0
            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            //パーティクルの大きさを設定するプロパティ
            settings.MinStartSize = 0.02f;
            // Particles start between 0.02 and 0.04 in size and shrink to 0.005 to 0.015.
            settings.MaxStartSize = 0.04f;

            settings.MinEndSize = 0.005f;
            settings.MaxEndSize = 0.015f;

            settings.EndVelocity = 0;

            //ブレンド
            settings.SourceBlend = Blend.SourceAlpha;
            // With SourceAlpha and One, each particle adds its colour to what is behind it, so
            // overlapping particles build up toward white.
            settings.DestinationBlend = Blend.One;
        }
    }
}
