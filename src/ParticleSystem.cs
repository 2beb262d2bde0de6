/*
 * Keeps a fixed ring of particle vertices for one effect and animates them on the GPU from their
 * birth times. AddParticle writes a new vertex after the newest one, with its position, a
 * randomised velocity, four random bytes and the current time. Update advances the shared clock
 * and drops the oldest vertices once they reach Duration. DrawPaticle sends the camera, the clock
 * and the settings to the effect and draws the live run as point sprites. Subclasses fill the
 * settings in InitializeSettings before the ring is sized, and the component's own Draw is not
 * overridden, so nothing is drawn unless the game calls DrawPaticle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// Base of the game's particle effects. Particles live in a ring of ParticleVertex and are
    /// animated by the effect from their birth time, so the CPU only adds and retires them.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// Filled once by the subclass in Initialize; everything below reads these values and never
        /// changes them.
        /// </summary>
        ParticleSettings settings = new ParticleSettings();
        ContentManager content;
        Effect particleEffect;
        Texture2D texture;
        VertexDeclaration vertexDeclaration;

        // Live particles are the count entries from firstActive on, wrapping at the array end.
        ParticleVertex[] particles;
        /// <summary>
        /// Index of the oldest live particle; count never exceeds particles.Length, because
        /// AddParticle refuses to add once they are equal.
        /// </summary>
        int firstActive;
        int count;

        // Seconds since the system started; each vertex keeps the time it was born.
        float currentTime;

        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;

        /// <summary>
        /// One generator shared by every particle system, so all instances draw from the same
        /// sequence.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Effect and texture are loaded through this manager rather than Game.Content, so they
        /// live and unload with it.
        /// </summary>
        protected ParticleSystem(Game game, ContentManager content)
            : base(game)
        {
            this.content = content;
        }

        protected abstract void InitializeSettings(ParticleSettings settings);

        public override void Initialize()
        {
            // The settings must be complete before the ring is sized from MaxParticles.
            InitializeSettings(settings);
            particles = new ParticleVertex[settings.MaxParticles];
            // Called last because the base Initialize may call LoadContent, which reads
            // settings.TextureName.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = content.Load<Texture2D>(settings.TextureName);
            // The effect asset path is fixed; only the texture comes from the settings.
            particleEffect = content.Load<Effect>("Content/ParticleEffect");
            vertexDeclaration = new VertexDeclaration(GraphicsDevice, ParticleVertex.VertexElements);
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            // Guards the case where LoadContent never ran. The texture and effect are left to the
            // content manager that loaded them.
            if (vertexDeclaration != null)
                vertexDeclaration.Dispose();
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Every particle is done by Duration (DurationRandomness only shortens lives in the
            // shader), and the oldest sits at firstActive.
            float duration = (float)settings.Duration.TotalSeconds;
            // Birth times only grow around the ring, so the loop can stop at the first particle
            // that is still alive. For example, with Duration 2 s, a particle born at 3.0 is
            // retired once currentTime reaches 5.0.
            while (count > 0 && currentTime - particles[firstActive].Time >= duration)
            {
                // Wraps the start of the ring, so with 100 slots, index 99 moves on to 0.
                firstActive = (firstActive + 1) % particles.Length;
                count--;
            }

            base.Update(gameTime);
        }

        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // Before Initialize, or with the ring full, the new particle is silently dropped;
            // existing particles are never overwritten.
            if (particles == null || count == particles.Length)
                return;

            // A sensitivity of 0 ignores the emitter's motion, and 1 carries it over in full.
            velocity *= settings.EmitterVelocitySensitivity;

            // Horizontal speed is uniform between Min and Max, and its direction is a uniform
            // angle in the XZ plane.
            float horizontalVelocity = MathHelper.Lerp(settings.MinHorizontalVelocity,
                settings.MaxHorizontalVelocity, (float)random.NextDouble());
            double horizontalAngle = random.NextDouble() * MathHelper.TwoPi;
            velocity.X += horizontalVelocity * (float)Math.Cos(horizontalAngle);
            velocity.Z += horizontalVelocity * (float)Math.Sin(horizontalAngle);

            // The vertical speed is added to Y only, independent of the horizontal spread.
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity,
                settings.MaxVerticalVelocity, (float)random.NextDouble());

            // Slot just past the newest particle. With 100 slots, firstActive 98 and count 5, this
            // gives (98 + 5) % 100 = 3.
            int index = (firstActive + count) % particles.Length;
            particles[index].Position = position;
            particles[index].Velocity = velocity;
            // Four independent bytes from 0 to 255, stored in the vertex for the effect to read
            // per particle.
            particles[index].Random = new Color((byte)random.Next(256), (byte)random.Next(256),
                (byte)random.Next(256), (byte)random.Next(256));
            // Particles added within one frame share the same birth time, because currentTime only
            // changes in Update.
            particles[index].Time = currentTime;
            count++;
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        public void DrawPaticle(GameTime gameTime)
        {
            // Skipped when nothing is alive or before LoadContent has created the effect.
            if (count == 0 || particleEffect == null)
                return;

            GraphicsDevice device = GraphicsDevice;
            EffectParameterCollection parameters = particleEffect.Parameters;
            parameters["View"].SetValue(view);
            parameters["Projection"].SetValue(projection);
            parameters["ViewportHeight"].SetValue((float)device.Viewport.Height);
            parameters["CurrentTime"].SetValue(currentTime);
            parameters["Duration"].SetValue((float)settings.Duration.TotalSeconds);
            parameters["DurationRandomness"].SetValue(settings.DurationRandomness);
            parameters["Gravity"].SetValue(settings.Gravity);
            parameters["EndVelocity"].SetValue(settings.EndVelocity);
            parameters["MinColor"].SetValue(settings.MinColor.ToVector4());
            parameters["MaxColor"].SetValue(settings.MaxColor.ToVector4());
            // Each min/max range is packed into a Vector2 of (min, max).
            parameters["RotateSpeed"].SetValue(new Vector2(settings.MinRotateSpeed, settings.MaxRotateSpeed));
            parameters["StartSize"].SetValue(new Vector2(settings.MinStartSize, settings.MaxStartSize));
            parameters["EndSize"].SetValue(new Vector2(settings.MinEndSize, settings.MaxEndSize));
            parameters["Texture"].SetValue(texture);

            // The rotating technique is used unless both rotate speeds are exactly zero.
            bool rotating = settings.MinRotateSpeed != 0 || settings.MaxRotateSpeed != 0;
            particleEffect.CurrentTechnique =
                particleEffect.Techniques[rotating ? "RotatingParticles" : "NonRotatingParticles"];

            RenderState renderState = device.RenderState;
            renderState.PointSpriteEnable = true;
            renderState.AlphaBlendEnable = true;
            renderState.SourceBlend = settings.SourceBlend;
            renderState.DestinationBlend = settings.DestinationBlend;
            // Depth testing without depth writes: solid geometry hides particles, but particles do
            // not hide each other or what is drawn after them.
            renderState.DepthBufferEnable = true;
            renderState.DepthBufferWriteEnable = false;
            device.VertexDeclaration = vertexDeclaration;

            // The live part of the ring may wrap past the array end: then it takes two draws.
            int firstCount = Math.Min(count, particles.Length - firstActive);
            particleEffect.Begin();
            foreach (EffectPass pass in particleEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                device.DrawUserPrimitives(PrimitiveType.PointList, particles, firstActive, firstCount);
                // A second draw is needed when the run wraps. With 100 slots, firstActive 90 and
                // count 15, firstCount is 10, so slots 90 to 99 are drawn and then slots 0 to 4.
                if (firstCount < count)
                    device.DrawUserPrimitives(PrimitiveType.PointList, particles, 0, count - firstCount);
                pass.End();
            }
            particleEffect.End();

            // Only these two states are restored; alpha blending and the blend factors stay as set
            // above for whatever draws next.
            renderState.PointSpriteEnable = false;
            renderState.DepthBufferWriteEnable = true;
        }
    }
}
