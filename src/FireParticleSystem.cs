/*
 * Sets up faint particles, alpha 10 to 70, that shrink from large start sizes to tiny end sizes
 * and live around 2 seconds, varied by the duration randomness.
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
    class FireParticleSystem : ParticleSystem
    {
        public FireParticleSystem(Game game, ContentManager content) : base(game, content) { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/fire";
            settings.MaxParticles = 2400;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            // Starting velocities are all zero, so this upward gravity is what moves the
            // particles, making them rise.
            settings.Gravity = new Vector3(0, 0.15f, 0);

            settings.MinColor = new Color(255, 255, 255, 10);
            settings.MaxColor = new Color(255, 255, 255, 70);

            settings.MinStartSize = 0.38f;
            settings.MaxStartSize = 0.7f;

            settings.MinEndSize = 0.01f;
            settings.MaxEndSize = 0.04f;
        }

    }
}
