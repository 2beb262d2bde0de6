/*
 * Animates a part through one controller for the model's "run" clip, with a crossfade when the
 * attack changes. CreateAnm must run first; it builds the animator and the controller. SetAnm
 * records the attack and, on a change, makes the playing controller the blend source. UpdateAnm,
 * called once per update, writes the controllers and the blend factor to every bone pose and then
 * lowers the factor toward zero. Lost disposes the controller, and ClassBigNezumiParts inherits
 * all of this unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Xclna.Xna.Animation;

namespace XNAseries2
{
    /// <summary>
    /// クラスの宣言
    /// </summary>
    public class ClassNezumiParts : ClassCommonAnm
    {
        // 部位のアニメ用宣言
        private float blendFactor;
        /// <summary>
        /// Owned by this part and disposed in Lost; it is the only controller SetAnm ever selects.
        /// </summary>
        public AnimationController runAnime;
        private AnimationController nextControllerL;
        private AnimationController blendControllerL;

        /// <summary>
        /// 部位のアニメ用開放
        /// </summary>
        public override void Lost()
        {
            // After Lost, the part has no controllers until CreateAnm runs again.
            nextControllerL = null;
            blendControllerL = null;
            if (runAnime != null)
                runAnime.Dispose();
            runAnime = null;
        }

        /// <summary>
        /// クローン作成
        /// </summary>
        /// <returns></returns>
        public override ClassParts Clone()
        {
            return Clone(false);
        }
        public override ClassParts Clone(bool flag)
        {
            // Only the listed settings and the animator field are copied; runAnime and both blend
            // controllers stay null on the clone until CreateAnm runs for it.
            ClassNezumiParts cp = new ClassNezumiParts();
            cp.action = this.action;
            cp.model = this.model;
            cp.size = this.size;
            cp.bs = this.bs;                // バウンディングスフィア
            cp.no = this.no;
            cp.type = this.type;
            cp.core = this.core;
            cp.actionFlag = this.actionFlag;
            cp.SetAction();
            cp.box = this.box;
            cp.boxSize = this.boxSize;
            cp.bullet = this.bullet;
            cp.addPosition = this.addPosition;
            cp.hitFlag = this.hitFlag;
            cp.bone = this.bone;
            cp.drawType = this.drawType;
            cp.hb = this.hb;

            cp.animator = this.animator;

            return cp;
        }

        public override void CreateAnm(Game1 g, Model model)
        {
            animator = new ModelAnimator(g, model);
            // The model must contain an animation named "run", or this lookup fails.
            runAnime = new AnimationController(g, animator.Animations["run"]);

            foreach (BonePose pose in animator.BonePoses)
            {
                pose.CurrentController = runAnime;
            }
            // Starting with runAnime as the next controller lets the first change of attack use it
            // as the blend source.
            nextControllerL = runAnime;
            animator.World = Matrix.CreateTranslation(new Vector3(-1000, 10000, 1000));
        }

        public override void SetAnm(Attack attack)
        {

            bool changeFlag = false;                // アニメーション切り替えフラグ
            // コントローラ切り替え
            if (this.attack != attack)
            {
                // On a change of attack, the controller that was playing becomes the blend source
                // and blendFactor restarts at 1, so UpdateAnm fades from it.
                blendControllerL = nextControllerL;
                blendFactor = 1;
            }

            // Only Run changes nextControllerL; the other cases keep the previous one. For
            // example, Run followed by Wait blends runAnime into runAnime.
            switch (attack)
            {
                case Attack.Run:
                    nextControllerL = runAnime;
                    break;
                case Attack.None:
                    break;
                case Attack.Wait:
                    break;
                case Attack.Faint:
                    break;
                case Attack.Trun:
                    break;
            }

            if (changeFlag)
            {
                nextControllerL.IsLooping = false;
                nextControllerL.ElapsedTime = 0;
            }
            
            // Storing the attack means repeating the same attack does not restart the fade.
            this.attack = attack;
        }

        /// <summary>
        /// 部位のアニメーション歩く速度設定
        /// </summary>
        /// <param name="speed"></param>
        public override void SetSpeed(float speed)
        {
        }

        public override void UpdateAnm()
        {
            foreach (BonePose pose in animator.BonePoses)
            {
                // Poses receive the factor from before this call's decrement, so the first frame
                // after a change uses the full 1.
                pose.CurrentController = nextControllerL;
                pose.CurrentBlendController = blendControllerL;
                pose.BlendFactor = blendFactor;
            }

            // Starting from 1, the factor reaches zero after about 50 calls; it is then clamped
            // and the blend source is dropped.
            blendFactor -= 0.02f;
            if (blendFactor <= 0)
            {
                blendFactor = 0;
                blendControllerL = null;
            }
        }
    }

    /// <summary>
    /// 大型のネズミ系（tyuur, tank, gun, glutathione）: ClassNezumiParts と同じ作り
    /// </summary>
    public class ClassBigNezumiParts : ClassNezumiParts
    {
    }
}
