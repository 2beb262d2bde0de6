/*
 * Drives a skinned part's animation with three looping clips, wait, run and kurekure, and a short
 * cross-fade when the pose changes. CreateAnm must run first, because it builds the animator and
 * the controllers that SetAnm, SetSpeed and UpdateAnm use. SetAnm picks the next controllers. When
 * the attack changes, it also keeps the old controllers as blend sources. UpdateAnm then puts them
 * on the jaw and neck bones each call and fades the blend out. Lost disposes the clip controllers
 * and clears every controller field.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Storage;
using DebugSample;
using Xclna.Xna.Animation;

namespace XNAseries2
{
    public class ClassKodomoParts : ClassCommonAnm
    {
        /// <summary>
        /// Weight of the outgoing controller on the blended bones. It is set to 1 when the attack
        /// changes and lowered by 0.1 on each UpdateAnm call, so a switch fades out over roughly
        /// ten calls.
        /// </summary>
        float blendFactor;
        public AnimationController waitAnime;
        public AnimationController kureAnime;
        public AnimationController runAnime;
        /// <summary>
        /// The U pair is what UpdateAnm puts on the bones. Each blend pair holds the previous
        /// choice until the fade ends.
        /// </summary>
        AnimationController nextControllerL;
        AnimationController blendControllerL;
        AnimationController nextControllerU;
        AnimationController blendControllerU;

        /// <summary>
        /// Each clip controller is disposed only when present, so calling this twice, or before
        /// CreateAnm, does not touch a null.
        /// </summary>
        public override void Lost()
        {
            nextControllerL = null;
            blendControllerL = null;
            nextControllerU = null;
            blendControllerU = null;
            if (waitAnime != null) waitAnime.Dispose();
            waitAnime = null;
            if (kureAnime != null) kureAnime.Dispose();
            kureAnime = null;
            if (runAnime != null) runAnime.Dispose();
            runAnime = null;
        }

        /// <summary>
        /// クローンです
        /// </summary>
        /// <returns>Cloneバージョン</returns>
        public override ClassParts Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// Copies fields by assignment. The clone takes this part's animator but none of its
        /// controllers, so those stay unset until the clone runs CreateAnm.
        /// </summary>
        public override ClassParts Clone(bool flag)
        {
            ClassKodomoParts clone = new ClassKodomoParts();
            clone.action = action;
            clone.model = model;
            clone.size = size;
            clone.bs = bs;
            clone.no = no;
            clone.type = type;
            clone.core = core;
            clone.actionFlag = actionFlag;
            clone.SetAction();
            clone.box = box;
            clone.boxSize = boxSize;
            clone.bullet = bullet;
            clone.addPosition = addPosition;
            clone.hitFlag = hitFlag;
            clone.bone = bone;
            clone.drawType = drawType;
            clone.hb = hb;
            clone.animator = animator;


            return clone;
        }

        /// <summary>
        /// Clips are looked up by name, so the model must carry animations called wait, run and
        /// kurekure. Every bone starts on the wait controller, which is also the first choice for
        /// both pairs.
        /// </summary>
        public override void CreateAnm(Game1 g, Model model)
        {
            animator = new ModelAnimator(g, model);
            waitAnime = new AnimationController(g, animator.Animations["wait"]);
            runAnime = new AnimationController(g, animator.Animations["run"]);
            kureAnime = new AnimationController(g, animator.Animations["kurekure"]);

            foreach (BonePose bonePose in animator.BonePoses)
            {
                bonePose.CurrentController = waitAnime;
            }
            nextControllerL = nextControllerU = waitAnime;

            animator.World=Matrix.CreateTranslation(new Vector3(-1000,10000,1000));

        }

        /// <summary>
        /// Only a change of attack starts a cross-fade, and repeating the current attack leaves the
        /// fade where it is. Example: from Wait to Run, the blend pair becomes waitAnime,
        /// blendFactor becomes 1 and the next pair becomes runAnime.
        /// </summary>
        public override void SetAnm(Attack attack)
        {

            bool oneShot = false;


            if (this.attack != attack)
            {
                blendControllerL = nextControllerL;
                blendControllerU = nextControllerU;
                blendFactor = 1.0f;
            }

            switch (attack)
            {
                case Attack.Kure:
                    {

                        nextControllerU = kureAnime;
                        nextControllerL = kureAnime;
                        break;
                    }
                case Attack.Wait:
                    {

                        nextControllerU = waitAnime;
                        nextControllerL = waitAnime;
                        break;
                    }
                case Attack.Run:
                    {

                        nextControllerU = runAnime;
                        nextControllerL = runAnime;
                        break;
                    }
                // None keeps the previous controllers, so the bones go on with whatever was chosen
                // before. Switching to None still restarts a fade between the same controllers.
                case Attack.None:
                    {
                        break;
                    }

            }

            if (oneShot)
            {
                nextControllerU.IsLooping = false;
                nextControllerL.IsLooping = false;

                nextControllerU.ElapsedTime = 0;
                nextControllerL.ElapsedTime = 0;
            }
            // Stored last so that the comparison at the top sees the previous attack.
            this.attack = attack;
            
        }

        /// <summary>
        /// Needs CreateAnm first; before that the controllers are null and this throws.
        /// </summary>
        public override void SetSpeed(float speed)
        {
            nextControllerU.SpeedFactor = speed;
            nextControllerL.SpeedFactor = speed;
        }

        /// <summary>
        /// Only agoL, agoU and neck are set here, all from the U pair; other bones are not touched
        /// by this method.
        /// </summary>
        public override void UpdateAnm()
        {
            animator.BonePoses["agoL"].BlendFactor = blendFactor;
            animator.BonePoses["agoL"].CurrentController = nextControllerU;
            animator.BonePoses["agoL"].CurrentBlendController = blendControllerU;

            animator.BonePoses["agoU"].BlendFactor = blendFactor;
            animator.BonePoses["agoU"].CurrentBlendController = blendControllerU;
            animator.BonePoses["agoU"].CurrentController = nextControllerU;

            animator.BonePoses["neck"].BlendFactor = blendFactor;
            animator.BonePoses["neck"].CurrentBlendController = blendControllerU;
            animator.BonePoses["neck"].CurrentController = nextControllerU;

            // Once the factor reaches 0 or less it is pinned to 0 and the blend pair is cleared,
            // so later calls pass null blend controllers until the next change.
            blendFactor -= 0.1f;

            if (blendFactor <= 0f)
            {
                blendFactor = 0f;
                blendControllerU = null;
                blendControllerL = null;
            }
        }
 
    }
}
