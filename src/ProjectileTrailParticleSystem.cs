/*
 * Sets up a ParticleSystem subclass by filling the ParticleSettings its base class passes to
 * InitializeSettings. It uses a 600-particle pool with a one-second base duration and small
 * particles whose end sizes are about a tenth of their start sizes. The particles have slow
 * positive velocities, a downward pull along z, and additive blending weighted by source alpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{

    class ProjectileTrailParticleSystem : ParticleSystem
    {
        public ProjectileTrailParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/dokan";
            settings.MaxParticles = 600;
            settings.Duration = TimeSpan.FromSeconds(1);
            // Duration randomness of 10 against a one-second base lets lifetimes vary widely.
            settings.DurationRandomness = 10;
            settings.MinHorizontalVelocity = 0.1f;
            settings.MaxHorizontalVelocity = 0.15f;
            settings.MinVerticalVelocity = 0.1f;
            settings.MaxVerticalVelocity = 0.2f;
            // Gravity acts along negative z rather than y.
            settings.Gravity = new Vector3(0, 0, -0.3f);
            settings.EndVelocity = 0.75f;
            settings.MinRotateSpeed = -1f;
            settings.MaxRotateSpeed = 1;
            settings.MinStartSize = 0.01f;
            settings.MaxStartSize = 0.02f;
            settings.MinEndSize = 0.001f;
            settings.MaxEndSize = 0.002f;
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
