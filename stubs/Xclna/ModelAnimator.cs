// Stand-in for the XNA Animation Component Library (not the real library): animates a model's bones.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Xclna.Xna.Animation
{
    public class BonePoseCollection : ReadOnlyCollection<BonePose>
    {
        readonly Dictionary<string, BonePose> byName = new Dictionary<string, BonePose>();

        internal BonePoseCollection(IList<BonePose> poses) : base(poses)
        {
            foreach (BonePose pose in poses)
                if (pose.Name != null) byName[pose.Name] = pose;
        }

        public BonePose this[string boneName] => byName[boneName];
    }

    public class ModelAnimator : GameComponent
    {
        readonly Matrix[] absolute;

        // The clips come from model.Tag: a Dictionary<string, object> whose "Animations" entry maps
        // clip name -> bone name -> keyframe ticks -> local transform. Updates after the controllers.
        public ModelAnimator(Game game, Model model) : base(game)
        {
            Model = model;
            List<BonePose> poses = new List<BonePose>();
            foreach (ModelBone bone in model.Bones) poses.Add(new BonePose(bone));
            BonePoses = new BonePoseCollection(poses);
            absolute = new Matrix[poses.Count];
            if (model.Tag is Dictionary<string, object> tag && tag.TryGetValue("Animations", out object clips)
                && clips is Dictionary<string, Dictionary<string, SortedList<long, Matrix>>> byName)
                foreach (KeyValuePair<string, Dictionary<string, SortedList<long, Matrix>>> clip in byName)
                    Animations[clip.Key] = new AnimationInfo(clip.Value);
            UpdateOrder = 1;
            game.Components.Add(this);
            UpdatePoses();
        }

        public Model Model { get; }
        public Dictionary<string, AnimationInfo> Animations { get; } = new Dictionary<string, AnimationInfo>();
        public BonePoseCollection BonePoses { get; }
        public Matrix World { get; set; } = Matrix.Identity;

        // The bone's transform relative to the model (its local transform down the parent chain);
        // World is not applied: callers multiply by their own world matrix.
        public Matrix GetAbsoluteTransform(int boneIndex) => absolute[boneIndex];

        public override void Update(GameTime gameTime) => UpdatePoses();

        void UpdatePoses()
        {
            Matrix[] local = new Matrix[absolute.Length];
            foreach (BonePose pose in BonePoses) local[pose.Index] = pose.Update();
            foreach (ModelBone bone in Model.Bones)
            {
                Matrix m = local[bone.Index];
                for (ModelBone parent = bone.Parent; parent != null; parent = parent.Parent) m *= local[parent.Index];
                absolute[bone.Index] = m;
            }
        }
    }
}
