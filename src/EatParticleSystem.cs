/*
 * Sets up a particle system for short bursts that stay where they are emitted: every particle
 * lives 0.6 seconds, has no velocity of its own, and is drawn with additive blending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace XNAseries2
{
    class EatParticleSystem : ParticleSystem
    {
        public EatParticleSystem(Game game, ContentManager content) : base(game, content) { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/eat";
            // Caps how many particles this system can hold at once.
            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(0.6f);

            // With zero randomness, every particle gets exactly the same 0.6 second life.
            settings.DurationRandomness = 0;

            // With all horizontal and vertical velocities at zero, the only motion is the tenth of
            // the emitter's velocity that each particle inherits.
            settings.EmitterVelocitySensitivity = 0.1f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.MinColor = new Color(64, 96, 128, 255);
            settings.MaxColor = new Color(255, 255, 255, 128);

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = 0.01f;
            settings.MaxStartSize = 0.02f;

            settings.MinEndSize = 0.03f;
            settings.MaxEndSize = 0.015f;
            settings.EndVelocity = 0;

            //加算ブレンド
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }

    }

}
