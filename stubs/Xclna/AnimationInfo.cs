// Stand-in for the XNA Animation Component Library (not the real library): one animation clip.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Xclna.Xna.Animation
{
    public class AnimationInfo
    {
        readonly Dictionary<string, SortedList<long, Matrix>> tracks;

        // tracks: bone name -> keyframe time (TimeSpan ticks) -> the bone's local transform.
        public AnimationInfo(string name, Dictionary<string, SortedList<long, Matrix>> tracks)
        {
            Name = name;
            this.tracks = tracks;
            foreach (SortedList<long, Matrix> keys in tracks.Values)
                if (keys.Count > 0 && keys.Keys[keys.Count - 1] > Duration) Duration = keys.Keys[keys.Count - 1];
        }

        public string Name { get; }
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
            else transform = Lerp(keys.Values[i - 1], keys.Values[i], (float)(time - keys.Keys[i - 1]) / (keys.Keys[i] - keys.Keys[i - 1]));
            return true;
        }

        internal static Matrix Lerp(Matrix a, Matrix b, float t)
        {
            a.M11 += (b.M11 - a.M11) * t; a.M12 += (b.M12 - a.M12) * t; a.M13 += (b.M13 - a.M13) * t; a.M14 += (b.M14 - a.M14) * t;
            a.M21 += (b.M21 - a.M21) * t; a.M22 += (b.M22 - a.M22) * t; a.M23 += (b.M23 - a.M23) * t; a.M24 += (b.M24 - a.M24) * t;
            a.M31 += (b.M31 - a.M31) * t; a.M32 += (b.M32 - a.M32) * t; a.M33 += (b.M33 - a.M33) * t; a.M34 += (b.M34 - a.M34) * t;
            a.M41 += (b.M41 - a.M41) * t; a.M42 += (b.M42 - a.M42) * t; a.M43 += (b.M43 - a.M43) * t; a.M44 += (b.M44 - a.M44) * t;
            return a;
        }
    }
}
