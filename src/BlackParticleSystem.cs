/*
 * Sets up a ParticleSystem subclass whose only work is filling the ParticleSettings its base class
 * passes to InitializeSettings. The result is a pool of 1000 one-second particles with no duration
 * randomness, no gravity and no spin. Particles spread both ways on each axis, their end sizes are
 * far below their start sizes, and they are drawn additively.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace XNAseries2
{

    class BlackParticleSystem : ParticleSystem
    {
        public BlackParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/cros";
            settings.MaxParticles = 1000;
            settings.Duration = TimeSpan.FromSeconds(1);
            settings.DurationRandomness = 0;
            settings.EmitterVelocitySensitivity = 0.1f;
            // Velocity ranges run from -1.9 to 1.9 on both axes, so particles can head either way.
            settings.MinHorizontalVelocity = -1.9f;
            settings.MaxHorizontalVelocity = 1.9f;
            settings.MinVerticalVelocity = -1.9f;
            settings.MaxVerticalVelocity = 1.9f;
            settings.Gravity = new Vector3(0, 0, 0.0f);
            settings.MinColor = new Color(64, 96, 128, 255);
            settings.MaxColor = new Color(255, 255, 255, 128);
            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;
            settings.MinStartSize = 0.16f;
            settings.MaxStartSize = 0.18f;
            settings.MinEndSize = 0.002f;
            settings.MaxEndSize = 0.013f;
            settings.EndVelocity = 0;
            // Source weighted by its own colour plus the destination at full weight, so
            // overlapping particles brighten the scene rather than cover it.
            settings.SourceBlend = Blend.SourceColor;
            settings.DestinationBlend = Blend.One;
        }
    }
}
