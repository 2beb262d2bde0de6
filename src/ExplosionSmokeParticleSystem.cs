/*
 * Sets up smoke for explosions: a capped pool of light gray to white puffs that live four seconds,
 * drift upward and outward, and slowly sink under gravity. The ParticleSystem base class takes
 * these values through InitializeSettings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// 爆発用のパーティクルシステム.
    /// </summary>
    class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(Microsoft.Xna.Framework.Game game,
        ContentManager content)
            : base(game, content)
        {

        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Content/smoke";

            // Caps how many smoke particles can be alive at once.
            settings.MaxParticles = 200;

            settings.Duration = TimeSpan.FromSeconds(4);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 50;

            settings.MinVerticalVelocity = -10;
            settings.MaxVerticalVelocity = 50;

            // Negative Y pulls the puffs downward over their four-second life.
            settings.Gravity = new Vector3(0, -20, 0);

            settings.EndVelocity = 0;

            settings.MinColor = Color.LightGray;
            settings.MaxColor = Color.White;

            settings.MinRotateSpeed = -2;
            settings.MaxRotateSpeed = 2;

            // Every puff starts at size 10 and grows to between 100 and 200, so the smoke spreads
            // as it ages.
            settings.MinStartSize = 10;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 100;
            settings.MaxEndSize = 200;
        }
    }
}
