using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// Tunable values of a particle system, filled in place by each system's InitializeSettings.
    /// </summary>
    public class ParticleSettings
    {
        public string TextureName = null;

        // Particles alive at once; AddParticle does nothing while the ring is full.
        public int MaxParticles = 100;

        public TimeSpan Duration = TimeSpan.FromSeconds(1);

        // 0 gives every particle the full Duration; up to 1 lets the shader shorten lives randomly.
        public float DurationRandomness = 0;

        // Share of the emitter's own velocity that a new particle inherits.
        public float EmitterVelocitySensitivity = 1;

        // Speed in a random direction of the horizontal plane.
        public float MinHorizontalVelocity = 0;
        public float MaxHorizontalVelocity = 0;

        public float MinVerticalVelocity = 0;
        public float MaxVerticalVelocity = 0;

        public Vector3 Gravity = Vector3.Zero;

        // Multiplier of the starting speed reached at the end of a particle's life.
        public float EndVelocity = 1;

        public Color MinColor = Color.White;
        public Color MaxColor = Color.White;

        // Radians per second; both 0 selects the non-rotating technique.
        public float MinRotateSpeed = 0;
        public float MaxRotateSpeed = 0;

        public float MinStartSize = 1;
        public float MaxStartSize = 1;

        public float MinEndSize = 1;
        public float MaxEndSize = 1;

        public Blend SourceBlend = Blend.SourceAlpha;
        public Blend DestinationBlend = Blend.InverseSourceAlpha;
    }
}
