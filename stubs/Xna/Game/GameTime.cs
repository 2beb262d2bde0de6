// Stand-in for the XNA Framework 3.1 (not the real library): GameTime and PlayerIndex.
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalRealTime { get; }
        public TimeSpan ElapsedRealTime { get; }
        public TimeSpan TotalGameTime { get; }
        public TimeSpan ElapsedGameTime { get; }
        public bool IsRunningSlowly { get; internal set; }
    }

    public enum PlayerIndex { One, Two, Three, Four }
}
