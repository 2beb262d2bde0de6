/*
 * Holds one animation controller per named clip of a skinned model and crossfades between them.
 * CreateAnm builds a ModelAnimator and its controllers. SetAnm then picks the next controller from
 * an Attack value; when the Attack changes, it makes the previous controller the fade source at
 * weight 1. UpdateAnm, called after SetAnm each frame, hands these controllers and the weight to
 * every bone pose and lowers the weight by 0.05, so the old clip fades out over about 20 calls.
 * Lost disposes every controller, and Clone copies the base state into a new instance whose
 * controller fields stay null until CreateAnm runs on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xclna.Xna.Animation;

namespace XNAseries2
{
    public class ClassAnmParts : ClassCommonAnm
    {
        /// <summary>
        /// nextControllerL is the clip applied to the bones; blendControllerL is the clip being
        /// faded out, or null when no fade is running.
        /// </summary>
        AnimationController nextControllerL, blendControllerL;
        /// <summary>
        /// Weight of blendControllerL, reset to 1 on each Attack change and lowered toward 0 by
        /// UpdateAnm.
        /// </summary>
        float blendFactor;

        public AnimationController runAnime;
        public AnimationController wingAnime;
        public AnimationController waitAnime;
        public AnimationController trunAnime;
        public AnimationController flyAnime;
        public AnimationController fallAnime;
        public AnimationController hitAnime;
        public AnimationController walkAnime;
        public AnimationController sideAnime;
        public AnimationController fangAnime;
        public AnimationController climbAnime;
        public AnimationController fireAnime;
        public AnimationController diveAnime;
        public AnimationController staminaAnime;

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public override void Lost()
        {
            // These two only refer to controllers held in the fields below, so they are cleared
            // here rather than disposed.
            nextControllerL = null;
            blendControllerL = null;

            // Each null check lets Lost run before CreateAnm or run twice without calling Dispose
            // on a missing controller.
            if (runAnime != null)
            {
                runAnime.Dispose();
            }
            runAnime = null;

            if (wingAnime != null)
            {
                wingAnime.Dispose();
            }
            wingAnime = null;

            if (waitAnime != null)
            {
                waitAnime.Dispose();
            }
            waitAnime = null;

            if (trunAnime != null)
            {
                trunAnime.Dispose();
            }
            trunAnime = null;

            if (flyAnime != null)
            {
                flyAnime.Dispose();
            }
            flyAnime = null;

            if (fallAnime != null)
            {
                fallAnime.Dispose();
            }
            fallAnime = null;

            if (hitAnime != null)
            {
                hitAnime.Dispose();
            }
            hitAnime = null;

            if (walkAnime != null)
            {
                walkAnime.Dispose();
            }
            walkAnime = null;

            if (sideAnime != null)
            {
                sideAnime.Dispose();
            }
            sideAnime = null;

            if (fangAnime != null)
            {
                fangAnime.Dispose();
            }
            fangAnime = null;

            if (climbAnime != null)
            {
                climbAnime.Dispose();
            }
            climbAnime = null;

            if (fireAnime != null)
            {
                fireAnime.Dispose();
            }
            fireAnime = null;

            if (diveAnime != null)
            {
                diveAnime.Dispose();
            }
            diveAnime = null;

            if (staminaAnime != null)
            {
                staminaAnime.Dispose();
            }
            staminaAnime = null;


        }


        #region 復元

        public override ClassParts Clone()
        {
            return (Clone(false));
        }

        public override ClassParts Clone(bool flag)
        {
            // Only the fields listed below are copied; the fourteen clip controllers and the fade
            // state start out null or zero in the clone.
            ClassAnmParts t = new ClassAnmParts();

            t.action = action;
            t.model = model;
            t.size = size;
            t.bs = bs;
            t.no = no;
            t.type = type;
            t.core = core;
            t.actionFlag = actionFlag;
            // SetAction runs after action through actionFlag have been copied, so it sees those
            // values; the fields assigned after it still hold defaults at that point.
            t.SetAction();
            t.box = box;
            t.refPower = refPower;
            t.boxSize = boxSize;
            t.bullet = bullet;
            t.addPosition = addPosition;
            t.hitFlag = hitFlag;
            t.bone = bone;
            t.drawType = drawType;
            t.hb = hb;
            // The animator reference is shared, so the clone and this instance set poses on the
            // same BonePoses.
            t.animator = animator;
            t.fogFlag = fogFlag;
            t.alpha = alpha;
            t.bulletType = bulletType;
            t.shadowFlag = shadowFlag;
            t.lighting = lighting;
            t.g = g;

            return (t);
        }

        #endregion 復元

        /// <summary>
        /// アニメデータの作成
        /// </summary>
        /// <param name="g"></param>
        /// <param name="model"></param>
        public override void CreateAnm(Game1 g, Model model)
        {
            //ModelAnimatorクラスのインスタンスを生成
            animator = new ModelAnimator(g, model);

            //アニメーションコントローラーのインスタンスを生成
            runAnime = new AnimationController(g, animator.Animations["run"]);
            // Each key must match a clip name in the model; "trun" is used exactly as written.
            wingAnime = new AnimationController(g, animator.Animations["wing"]);
            waitAnime = new AnimationController(g, animator.Animations["wait"]);
            sideAnime = new AnimationController(g, animator.Animations["side"]);
            trunAnime = new AnimationController(g, animator.Animations["trun"]);
            flyAnime = new AnimationController(g, animator.Animations["fly"]);
            fallAnime = new AnimationController(g, animator.Animations["fall"]);
            walkAnime = new AnimationController(g, animator.Animations["walk"]);
            fangAnime = new AnimationController(g, animator.Animations["fang"]);
            hitAnime = new AnimationController(g, animator.Animations["hit"]);
            fireAnime = new AnimationController(g, animator.Animations["fire"]);
            climbAnime = new AnimationController(g, animator.Animations["climb"]);
            diveAnime = new AnimationController(g, animator.Animations["dive"]);
            staminaAnime = new AnimationController(g, animator.Animations["stamina"]);


            //ボーン情報の初期化
            foreach (BonePose bp in animator.BonePoses)
            {
                //初期化アニメをセット
                bp.CurrentController = waitAnime;
            }

            //ワールド座標系を作るための行列
            //行列を渡して、アニメーターのワールド座標系を設定
            animator.World = Matrix.CreateTranslation(new Vector3(-1000, 10000, 1000));
        }

        /// <summary>
        /// アニメーションの設定
        /// </summary>
        /// <param name="attack"></param>
        public override void SetAnm(Attack attack)
        {
            // actionb marks the one-shot attacks whose clip is restarted and set not to loop
            // below.
            bool actionb = false;

            // The change test uses the Attack stored by the last call. Example: after Walk, a call
            // with Fang sets blendControllerL to walkAnime and blendFactor to 1, and then
            // nextControllerL becomes fangAnime. On the first call both controllers are still
            // null.
            if (this.attack != attack)
            {
                blendControllerL = nextControllerL;
                blendFactor = 1.0f;
            }

            switch (attack)
            {
                case Attack.Fly:
                    actionb = true;
                    nextControllerL = flyAnime;
                    break;
                // Tail and Summer leave nextControllerL unchanged, so the clip already playing is
                // restarted from zero as a one-shot. After a change, it is also its own fade
                // source.
                case Attack.Tail:
                    actionb = true;
                    break;
                case Attack.Dive:
                    actionb = true;
                    nextControllerL = diveAnime;
                    break;
                case Attack.Fang:
                    actionb = true;
                    nextControllerL = fangAnime;
                    break;
                case Attack.Summer:
                    actionb = true;
                    break;
                case Attack.Fire:
                    actionb = true;
                    nextControllerL = fireAnime;
                    break;
                case Attack.Hit:
                    actionb = true;
                    nextControllerL = hitAnime;
                    break;
                // Faint reuses the hit clip.
                case Attack.Faint:
                    actionb = true;
                    nextControllerL = hitAnime;
                    break;
                case Attack.Wing:
                    actionb = true;
                    nextControllerL = wingAnime;
                    break;
                // From here on, the attacks never change IsLooping or ElapsedTime, so those
                // controllers keep their own looping setting and continue from their current time.
                case Attack.Climb:
                    nextControllerL = climbAnime;
                    break;
                case Attack.Stamina:
                    nextControllerL = staminaAnime;
                    break;
                case Attack.Run:
                    nextControllerL = runAnime;
                    break;
                // Both directions share the side clip.
                case Attack.Left:
                case Attack.Right:
                    nextControllerL = sideAnime;
                    break;
                case Attack.Walk:
                    nextControllerL = walkAnime;
                    break;
                case Attack.Trun:
                    nextControllerL = trunAnime;
                    break;
                // Wait loops and keeps its elapsed time. Attacks not listed in this switch keep
                // the current clip.
                case Attack.Wait:
                    nextControllerL = waitAnime;

                    //ループ制御
                    if (nextControllerL != null)
                    {
                        nextControllerL.IsLooping = true;
                    }
                    break;
            }

            //アニメーション かつ 前回とアニメーションが違う場合は
            // ループアニメーションをキャンセル
            if (actionb)
            {
                // This reset happens on every call with a one-shot attack, not only when the
                // Attack changes, so repeating SetAnm(Fang) each frame keeps that clip at time 0.
                if (nextControllerL != null)
                {
                    nextControllerL.IsLooping = false;
                    nextControllerL.ElapsedTime = 0;
                }
            }

            // Stored so that the next call can detect a change and start a fade.
            this.attack = attack;
        }

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AnimeEndedEvent(Object sender, EventArgs e)
        {
            // Assigning the field directly skips SetAnm, so the clip does not change; only the
            // next SetAnm call's change test sees Wing. The handler then removes itself, so one
            // subscription runs it once.
            attack = Attack.Wing;
            wingAnime.AnimationEnded -= new EventHandler(AnimeEndedEvent);
        }

        /// <summary>
        /// 速度を設定する
        /// </summary>
        /// <param name="speed"></param>
        public override void SetSpeed(float speed)
        {
            // Only the current clip gets the speed, and it keeps it after another clip is chosen.
            // It throws a NullReferenceException if no SetAnm call has chosen a clip yet.
            nextControllerL.SpeedFactor = speed;
        }

        /// <summary>
        /// アニメーション更新
        /// </summary>
        public override void UpdateAnm()
        {
            //アニメを当てる
            foreach (BonePose bp in animator.BonePoses)
            {
                // Every bone gets the same current clip, fade clip and weight, so the whole model
                // blends as one.
                bp.CurrentController = this.nextControllerL;
                bp.CurrentBlendController = this.blendControllerL;
                bp.BlendFactor = this.blendFactor;
            }

            //フェードアウト時間の設定
            blendFactor -= 0.05f;

            // The weight is applied before it is lowered, so the first frame after a change uses
            // 1.0. Clamping at 0 and clearing the fade clip ends the fade.
            if (blendFactor <= 0.0f)
            {
                blendFactor = 0.0f;
                blendControllerL = null;
            }
        }
    }
}
