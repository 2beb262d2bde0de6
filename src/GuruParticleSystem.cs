/*
 * Configures a particle system drawn with the "Content/guru" texture, holding up to 300 particles
 * that live about one second. The particles have small random horizontal drift and vertical speeds
 * between -0.2 and 0.2, take grey tints and may spin either way. They are drawn with additive
 * blending, which adds their colour onto the scene.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNAseries2
{
    class GuruParticleSystem : ParticleSystem
    {
        public GuruParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/guru";
            settings.MaxParticles = 300;

            settings.Duration = TimeSpan.FromSeconds(1);

            // Lifetimes stay very close to the one-second Duration.
            settings.DurationRandomness = 0.01f;

            settings.MinHorizontalVelocity = -0.02f;
            settings.MaxHorizontalVelocity = 0.03f;

            settings.MinVerticalVelocity = -0.2f;
            settings.MaxVerticalVelocity = 0.2f;

            settings.EndVelocity = 0;

            // Each particle's colour falls between DarkGray and Gray.
            settings.MinColor = Color.DarkGray;
            settings.MaxColor = Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 0.06f;
            settings.MaxStartSize = 0.01f;

            settings.MinEndSize = 0.1f;
            settings.MaxEndSize = 0.2f;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
