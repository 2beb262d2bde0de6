/*
 * Configures the explosion effect by filling in the settings object that the ParticleSystem base
 * class passes to InitializeSettings; the constructor only forwards the game and content manager
 * to that base.
 */
namespace XNAseries2
{
    /// <summary>
    /// Custom particle system for creating an explosion effect when a projectile hits.
    /// </summary>
    class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(Microsoft.Xna.Framework.Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }


        /// <summary>
        /// Set the particle texture and configure module.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/explosion";

            settings.MaxParticles = 100;

            settings.Duration = System.TimeSpan.FromSeconds(2);

            // A randomness of .01 keeps every particle's lifetime very close to the two-second
            // duration.
            settings.DurationRandomness = .01f;

            settings.MinHorizontalVelocity = 0.02f;
            settings.MaxHorizontalVelocity = 0.03f;

            settings.MinVerticalVelocity = -0.2f;
            settings.MaxVerticalVelocity = 0.2f;

            settings.EndVelocity = 0;

            settings.MinColor = Microsoft.Xna.Framework.Graphics.Color.DarkGray;
            settings.MaxColor = Microsoft.Xna.Framework.Graphics.Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Start size is fixed at 0.01 while end size ranges from 0.1 to 0.2, so each particle
            // grows ten to twenty times over its life.
            settings.MinStartSize = 0.01f;
            settings.MaxStartSize = 0.01f;

            settings.MinEndSize = .1f;
            settings.MaxEndSize = .2f;

            // SourceAlpha with One adds each particle's colour, scaled by its alpha, onto what is
            // already drawn, so overlapping particles brighten rather than cover each other.
            settings.SourceBlend = Microsoft.Xna.Framework.Graphics.Blend.SourceAlpha;
            settings.DestinationBlend = Microsoft.Xna.Framework.Graphics.Blend.One;
        }
    }
}
