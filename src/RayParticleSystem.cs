/*
 * Configures a particle system drawn with the "Content/goa" texture, holding up to 1000 particles
 * that each live exactly one second. Each particle rises at a fixed 0.1 vertical speed with up to
 * 0.1 of horizontal spread, feels no gravity and does not rotate. Each shrinks from 0.06–0.07 to
 * 0.005–0.015 and takes a colour between a blue-grey and half-transparent white.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNAseries2
{
    class RayParticleSystem : ParticleSystem
    {
        public RayParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/goa";

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.DurationRandomness = 0;

            // A tenth of the emitter's own velocity is passed on to new particles.
            settings.EmitterVelocitySensitivity = 0.1f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0.1f;

            // Equal bounds make every particle's vertical speed exactly 0.1.
            settings.MinVerticalVelocity = 0.1f;
            settings.MaxVerticalVelocity = 0.1f;
            settings.Gravity = new Vector3(0, 0, 0);
            settings.MinColor = new Color(64, 96, 128, 255);
            settings.MaxColor = new Color(255, 255, 255, 128);
            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = 0.06f;
            settings.MaxStartSize = 0.07f;

            settings.MinEndSize = 0.005f;
            settings.MaxEndSize = 0.015f;

            // Use additive blending.
            settings.EndVelocity = 0;
            // Source alpha scales each particle's colour, which is then added onto the scene.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
