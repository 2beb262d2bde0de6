/*
 * Configures the projectile trail effect by filling in the settings object that the ParticleSystem
 * base class passes to InitializeSettings; the constructor only forwards the game and content
 * manager to that base.
 */
namespace XNAseries2
{
    /// <summary>
    /// Custom particle system for leaving a trail behind each projectile.
    /// </summary>
    class ProjectileTrailParticleSystem3 : ParticleSystem
    {
        public ProjectileTrailParticleSystem3(Microsoft.Xna.Framework.Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }


        /// <summary>
        /// Set the particle texture and configure module.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/break3";

            settings.MaxParticles = 600;

            settings.Duration = System.TimeSpan.FromSeconds(1);

            // A randomness of 1, against .01 for explosions, lets lifetimes spread widely around
            // the one-second duration.
            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 0.15f;
            settings.MaxHorizontalVelocity = 0.15f;

            settings.MinVerticalVelocity = 0.2f;
            settings.MaxVerticalVelocity = 0.2f;

            // Gravity acts only along negative Z, at 0.1, pulling particles that way as they age.
            settings.Gravity = new Microsoft.Xna.Framework.Vector3(0,0,-0.1f );

            settings.EndVelocity = .75f;

            // Alphas of only 10 to 80 out of 255 keep particles faint, since the additive blend
            // below stacks up to 600 of them.
            settings.MinColor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 10);
            settings.MaxColor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 80);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 0.04f;
            settings.MaxStartSize = 0.06f;

            settings.MinEndSize = 0.01f;
            settings.MaxEndSize = 0.02f;

            settings.SourceBlend = Microsoft.Xna.Framework.Graphics.Blend.SourceAlpha;
            settings.DestinationBlend = Microsoft.Xna.Framework.Graphics.Blend.One;
        }
    }
}
