// Stand-in for the XNA Framework 3.1 (not the real library): GameTime and PlayerIndex.
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        internal GameTime(TimeSpan elapsedGameTime) { ElapsedGameTime = elapsedGameTime; }

        public TimeSpan ElapsedGameTime { get; }
    }

    public enum PlayerIndex { One, Two, Three, Four }
}
