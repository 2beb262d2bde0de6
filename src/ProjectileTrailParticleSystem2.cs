/*
 * Sets up a ParticleSystem subclass through the ParticleSettings its base class passes to
 * InitializeSettings. It has a 600-particle pool with a one-second duration, z-axis gravity and
 * additive blending weighted by source alpha. The colour range keeps RGB at 255 and varies only
 * alpha, from 10 to 80, so the particles stay faint.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    class ProjectileTrailParticleSystem2 : ParticleSystem
    {
        public ProjectileTrailParticleSystem2(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/break1";
            settings.MaxParticles = 600;
            settings.Duration = TimeSpan.FromSeconds(1);
            settings.DurationRandomness = 1;
            // Equal minimum and maximum give every particle the same horizontal speed of 0.15 and
            // vertical speed of 0.2.
            settings.MinHorizontalVelocity = 0.15f;
            settings.MaxHorizontalVelocity = 0.15f;
            settings.MinVerticalVelocity = 0.2f;
            settings.MaxVerticalVelocity = 0.2f;
            settings.Gravity = new Vector3(0, 0, -0.3f);
            settings.EndVelocity = 0.75f;
            settings.MinColor = new Color(255, 255, 255, 10);
            settings.MaxColor = new Color(255, 255, 255, 80);
            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;
            // Start sizes of 0.04 to 0.06 shrink toward end sizes of 0.01 to 0.02.
            settings.MinStartSize = 0.04f;
            settings.MaxStartSize = 0.06f;
            settings.MinEndSize = 0.01f;
            settings.MaxEndSize = 0.02f;
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
