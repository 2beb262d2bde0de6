// Stand-in for the XNA Animation Component Library (not the real library): plays one clip over game time.
using System;
using Microsoft.Xna.Framework;

namespace Xclna.Xna.Animation
{
    public class AnimationController : GameComponent
    {
        public AnimationController(Game game, AnimationInfo animationSource) : base(game)
        {
            AnimationSource = animationSource ?? throw new ArgumentNullException(nameof(animationSource));
            game.Components.Add(this);
        }

        public AnimationInfo AnimationSource { get; }
        public bool IsLooping { get; set; } = true;
        public double SpeedFactor { get; set; } = 1.0;
        public long ElapsedTime { get; set; }
        public event EventHandler AnimationEnded;

        // Advances by game time times SpeedFactor; at the end it wraps when looping, otherwise it
        // stays on the last frame and raises AnimationEnded once.
        public override void Update(GameTime gameTime)
        {
            long duration = AnimationSource.Duration, before = ElapsedTime;
            ElapsedTime += (long)(gameTime.ElapsedGameTime.Ticks * SpeedFactor);
            if (ElapsedTime < 0) ElapsedTime = 0;
            if (ElapsedTime < duration) return;
            if (IsLooping) ElapsedTime = duration > 0 ? ElapsedTime % duration : 0;
            else
            {
                ElapsedTime = duration;
                if (before < duration) AnimationEnded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
