// Stand-in for the XNA Animation Component Library (not the real library): one animation clip.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Xclna.Xna.Animation
{
    public class AnimationInfo
    {
        readonly Dictionary<string, SortedList<long, Matrix>> tracks;

        // tracks: bone name -> keyframe time (TimeSpan ticks) -> the bone's local transform.
        public AnimationInfo(Dictionary<string, SortedList<long, Matrix>> tracks)
        {
            this.tracks = tracks;
            foreach (SortedList<long, Matrix> keys in tracks.Values)
                if (keys.Count > 0 && keys.Keys[keys.Count - 1] > Duration) Duration = keys.Keys[keys.Count - 1];
        }

        public long Duration { get; }

        // The bone's transform at the given time, interpolated between the keys around it;
        // false when the clip has no track for the bone.
        public bool TryGetTransform(string bone, long time, out Matrix transform)
        {
            transform = Matrix.Identity;
            if (bone == null || !tracks.TryGetValue(bone, out SortedList<long, Matrix> keys) || keys.Count == 0) return false;
            int i = 0;
            while (i < keys.Count && keys.Keys[i] <= time) i++;
            if (i == 0) transform = keys.Values[0];
            else if (i == keys.Count) transform = keys.Values[i - 1];
            else transform = Matrix.Lerp(keys.Values[i - 1], keys.Values[i], (float)(time - keys.Keys[i - 1]) / (keys.Keys[i] - keys.Keys[i - 1]));
            return true;
        }
    }
}
