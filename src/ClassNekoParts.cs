/*
 * Drives the skeletal animation of one model part. CreateAnm builds a ModelAnimator and one
 * AnimationController per named clip, SetAnm picks the controller for an Attack value, and
 * UpdateAnm, called repeatedly, pushes that choice to every bone pose while fading out the
 * previous one. These share nextControllerL, blendControllerL and blendFactor, so CreateAnm has to
 * run before the others, since nextControllerL is null until then. Lost disposes the controllers,
 * and Clone copies the part's fields into a new instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Xclna.Xna.Animation;

namespace XNAseries2
{
    public class ClassNekoParts : ClassCommonAnm
    {
        /// <summary>
        /// Weight handed to every bone pose for the outgoing controller: SetAnm sets it to 1, each
        /// UpdateAnm lowers it by 0.05 and clamps it at 0.
        /// </summary>
        float blendFactor;

        public AnimationController runAnime;
        public AnimationController handAnime;
        public AnimationController jampAnime;
        public AnimationController waitAnime;
        public AnimationController hitAnime;
        public AnimationController walkAnime;
        public AnimationController punchAnime;
        public AnimationController faintAnime;
        public AnimationController climbAnime;
        public AnimationController fireAnime;
        public AnimationController trunAnime;

        /// <summary>
        /// Controller that every bone pose plays from the next UpdateAnm on; CreateAnm starts it at
        /// waitAnime.
        /// </summary>
        private AnimationController nextControllerL;
        /// <summary>
        /// Previous target being faded out, or null once the fade has finished.
        /// </summary>
        private AnimationController blendControllerL;

        public override void Lost()
        {
            // The private references point at controllers disposed below, so they are dropped
            // first; each public field is nulled after disposal, so a second Lost call finds
            // nothing left to dispose.
            nextControllerL = null;
            blendControllerL = null;
            if (runAnime != null)
                runAnime.Dispose();
            runAnime = null;
            if (handAnime != null) handAnime.Dispose();
            handAnime = null;
            if (jampAnime != null) jampAnime.Dispose();
            jampAnime = null;
            if (waitAnime != null) waitAnime.Dispose();
            waitAnime = null;
            if (hitAnime != null) hitAnime.Dispose();
            hitAnime = null;
            if (walkAnime != null) walkAnime.Dispose();
            walkAnime = null;
            if (punchAnime != null) punchAnime.Dispose();
            punchAnime = null;
            if (trunAnime != null) trunAnime.Dispose();
            trunAnime = null;
            if (faintAnime != null) faintAnime.Dispose();
            faintAnime = null;
            if (climbAnime != null) climbAnime.Dispose();
            climbAnime = null;
            if (fireAnime != null) fireAnime.Dispose();
            fireAnime = null;
            if (trunAnime != null) trunAnime.Dispose();
            trunAnime = null;
        }
        public override ClassParts Clone()
        {
            return Clone(false);
        }

        public override ClassParts Clone(bool flag)
        {
            ClassNekoParts parts = new ClassNekoParts();
            //こっから
            parts.action = action;
            parts.model = model;
            parts.size = size;
            parts.bs = bs;
            parts.no = no;
            parts.type = type;
            parts.core = core;
            parts.actionFlag = actionFlag;
            // SetAction runs once action, type, core and actionFlag have been copied, ahead of the
            // remaining fields.
            parts.SetAction();

            parts.box = box;
            parts.boxSize = boxSize;
            parts.bullet = bullet;
            parts.addPosition = addPosition;

            parts.hitFlag = hitFlag;
            parts.bone = bone;
            parts.drawType = drawType;
            parts.hb = hb;
            // The copy shares this part's animator object instead of building its own, and no
            // controller field or blend state is copied.
            parts.animator = base.animator;


            return parts;

        }

        ~ClassNekoParts()
        {
        }

        public override void CreateAnm(Game1 g, Model model)
        {
            animator = new ModelAnimator(g, model);
            waitAnime = new AnimationController(g, animator.Animations["wait"]);
            walkAnime = new AnimationController(g, animator.Animations["walk"]);
            punchAnime = new AnimationController(g, animator.Animations["punch"]);
            jampAnime = new AnimationController(g, animator.Animations["jamp"]);
            faintAnime = new AnimationController(g, animator.Animations["faint"]);
            hitAnime = new AnimationController(g, animator.Animations["hit"]);
            runAnime = new AnimationController(g, animator.Animations["run"]);
            fireAnime = new AnimationController(g, animator.Animations["fire"]);
            trunAnime = new AnimationController(g, animator.Animations["trun"]);
            foreach (BonePose pose in animator.BonePoses)
            {
                pose.CurrentController = waitAnime;
            }
            nextControllerL = waitAnime;
            animator.World = Matrix.CreateTranslation(new Vector3(-1000, 10000, 1000));
        }

        public override void SetAnm(Attack attack)
        {
            bool oneShot = false;
            // Asking for the action already set returns at once, so calling this every frame with
            // the same value neither restarts the fade nor rewinds a one-shot clip. A new value
            // makes the current target the fade-out source at full weight.
            if (this.attack != attack)
            {
                blendControllerL = nextControllerL;
                blendFactor = 1;
            }
            else
            {
                return;
            }
            switch (attack)
            {
                case Attack.Run:
                    nextControllerL = runAnime;
                    break;
                case Attack.Faint:
                    oneShot = true;
                    nextControllerL = faintAnime;
                    break;
                case Attack.Hit:
                    oneShot = true;
                    nextControllerL = hitAnime;
                    break;
                case Attack.Jamp:
                    oneShot = true;
                    nextControllerL = jampAnime;
                    break;
                case Attack.Punch:
                    oneShot = true;
                    nextControllerL = punchAnime;
                    break;
                case Attack.Walk:
                    nextControllerL = walkAnime;
                    break;
                case Attack.Trun:
                    nextControllerL = trunAnime;
                    break;
                case Attack.Wait:
                    nextControllerL = waitAnime;
                    break;
                case Attack.Fire:
                    oneShot = true;
                    nextControllerL = fireAnime;
                    break;
                // None, and any value no case matches, keeps the current target, so the fade
                // started above blends that controller into itself.
                case Attack.None:
                    break;
            }
            // One-shot clips are set not to loop and are rewound to 0, so they play from their
            // start each time they are chosen; looping clips resume from wherever their controller
            // stopped.
            if (oneShot == true)
            {
                if (nextControllerL != null)
                {
                    nextControllerL.IsLooping = false;
                    nextControllerL.ElapsedTime = 0;
                }
            }
            this.attack = attack;
        }

        public override void SetSpeed(float speed)
        {
            // Changes only the current target's speed; the value stays on that controller object
            // when SetAnm later switches to another one.
            nextControllerL.SpeedFactor = speed;

        }

        public override void UpdateAnm()
        {
            foreach (BonePose pose in animator.BonePoses)
            {
                pose.CurrentController = nextControllerL;
                pose.CurrentBlendController = blendControllerL;
                pose.BlendFactor = blendFactor;
            }
            // The weight is applied before this step, so the first call after SetAnm uses 1; after
            // about 20 calls (1, 0.95, 0.90 and so on) it reaches 0, the fade source is cleared,
            // and from then on only nextControllerL drives the poses.
            blendFactor -= 0.05f;
            if (blendFactor <= 0f)
            {
                blendFactor = 0f;
                blendControllerL = null;
            }
        }
    }

}
