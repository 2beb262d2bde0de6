namespace XNAseries2
{
    /// <summary>
    /// Custom particle system for creating atmospheric smoke particles.
    /// </summary>
    class SmokePlumeParticleSystem : ParticleSystem
    {
        /// <summary>
        /// The content manager argument is passed to the base class; this class keeps no reference
        /// to it.
        /// </summary>
        public SmokePlumeParticleSystem(Microsoft.Xna.Framework.Game game,Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game,content)
        { }


        /// <summary>
        /// Set the particle texture and configure module.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/smoke";

            // At 3 seconds per particle, this cap bounds how many puffs can be alive at once.
            settings.MaxParticles = 600;

            settings.Duration = System.TimeSpan.FromSeconds(3);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0.15f;

            settings.MinVerticalVelocity = 0.1f;
            settings.MaxVerticalVelocity = 0.2f;

            // Configure the velocity so the smoke will move to the right.
            settings.Gravity = new Microsoft.Xna.Framework.Vector3(-.2f, -.05f, 0);

            // Multiplier on the starting speed by the end of a particle's life, so the smoke slows
            // to three quarters of its launch speed.
            settings.EndVelocity = .75f;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 0.05f;
            settings.MaxStartSize = 0.01f;

            // Puffs grow from a small start size to between 0.5 and 2, so the plume widens as it
            // rises.
            settings.MinEndSize = .5f;
            settings.MaxEndSize = 2;
        }
    }
}
