// Stand-in for the XNA Animation Component Library (not the real library): one bone's animated pose.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Xclna.Xna.Animation
{
    public class BonePose
    {
        internal BonePose(ModelBone bone)
        {
            Name = bone.Name;
            Index = bone.Index;
            DefaultTransform = bone.Transform;
        }

        public string Name { get; }
        public int Index { get; }
        public AnimationController CurrentController { get; set; }
        public AnimationController CurrentBlendController { get; set; }
        // Weight of CurrentBlendController: 0 shows CurrentController only, 1 the blend controller only.
        public float BlendFactor { get; set; }
        public Matrix DefaultTransform { get; set; }

        Matrix PoseOf(AnimationController controller) =>
            controller != null && controller.AnimationSource.TryGetTransform(Name, controller.ElapsedTime, out Matrix m) ? m : DefaultTransform;

        // The local transform for the animator's update.
        internal Matrix Update()
        {
            Matrix pose = PoseOf(CurrentController);
            return CurrentBlendController != null ? Matrix.Lerp(pose, PoseOf(CurrentBlendController), BlendFactor) : pose;
        }
    }
}
