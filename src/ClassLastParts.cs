/*
 * Draws and animates skinned characters built on a ModelAnimator. ClassCommonAnm draws the
 * animated meshes with a technique picked from distance and the hit flash, and draws a flattened
 * shadow when the character is near; its Draw also advances the animation. ClassLastParts owns one
 * AnimationController per action. CreateAnm builds them and starts the wait clip, SetAnm switches
 * actions while keeping the previous controller as a blend source, and UpdateAnm pushes both to
 * every bone pose while fading the blend out. Lost disposes the controllers.
 */
#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using Xclna.Xna.Animation;
using Xclna.Xna.Animation.ContentReaders;
#endregion

namespace XNAseries2
{
    //アニメーションするキャラに使うクラス。独自モデルファイル専用
    public class ClassCommonAnm : ClassParts
    {
        //3D描画描画メソッド
        public override void Draw(Matrix projectionMatrix, Matrix viewMatrix, DrawType dt)
        {
            //無用だったら終了
            if (!visible || model == null || dt != drawType || animator == null) return;

            //ワールド行列の作成
            Matrix world = Matrix.CreateScale(size) *//モデルのサイズ
                Matrix.CreateRotationX((float)Math.PI / 2.0f) *//モデルの補正
                Matrix.CreateFromQuaternion(rotation) * Matrix.CreateTranslation(position);

            // Because the animation is stepped here, it advances once per Draw call, and only when
            // the early-return checks above pass.
            UpdateAnm();//アニメの更新　ここに置くのは仕様な

            /*　必要なモデルメッシュの数だけループ*/
            foreach (ModelMesh mesh in animator.Model.Meshes)
            {
                //指定のエフェクトを使用して描画
                foreach (Effect ef in mesh.Effects)
                {
                    // A distance beyond 6 picks the "Low" technique, otherwise
                    // "TransformTechnique". The hit flash check below runs afterwards and
                    // overrides either choice with "Hi".
                    if (core.body.range > 6)
                    {
                        ef.CurrentTechnique = ef.Techniques["Low"];
                    }
                    else
                    {
                        ef.CurrentTechnique = ef.Techniques["TransformTechnique"];
                    }
                    //hitフラッシュフラグが立ってるならhitテクを使用する
                    if (core.hitFlash)
                    {
                        ef.CurrentTechnique = ef.Techniques["Hi"];
                    }
                    // All three matrices go onto every effect of the mesh before mesh.Draw, so
                    // each of its parts uses the same transform.
                    ef.Parameters["View"].SetValue(viewMatrix);
                    ef.Parameters["Projection"].SetValue(projectionMatrix);
                    ef.Parameters["World"].SetValue(world);
                    
                }
                mesh.Draw();
            }
            // The flag is cleared after one drawn frame, so "Hi" shows for a single Draw unless
            // the flag is set again.
            core.hitFlash = false;//描画が終わったら解除
        }

        public override void DrawShadow(Matrix projectionMatrix, Matrix viewMatrix)
        {
            //影モデルがないか影描きフラグが立ってないないなら終わり
            if (!shadowFlag || !visible || model == null || animator == null) return;
            // The range is the distance to g.space.position. When g is null, the range from the
            // last computation is reused. Shadows farther than 4 units are skipped.
            if (g != null) range = ClassTool.PositionLength(position - g.space.position);
            if (range > 4) return;

            Matrix plusWorld = Matrix.Identity;
            Vector3 lightDir = Vector3.Up * 4;
            // By the XNA plane equation, an upward normal with D of -0.0001 puts the plane just
            // above y = 0.
            Plane ground = new Plane(Vector3.Up,-0.0001f);
            Vector3 shadowPosition;
            // Z of the shadow position is forced to 0 while X and Y follow the character. The
            // rotation used is shadowRotation, not rotation.
            shadowPosition = position;
            shadowPosition.Z = 0;

            plusWorld = Matrix.CreateScale(size) *
            Matrix.CreateRotationX((float)Math.PI / 2.0f) *
            Matrix.CreateFromQuaternion(shadowRotation) * Matrix.CreateTranslation(shadowPosition);

            // The shadow matrix is on the left, so with XNA's row-vector order it flattens the
            // vertices along the upward light before scale, rotation and translation are applied.
            plusWorld = Matrix.CreateShadow(Vector3.Normalize(lightDir), ground) * plusWorld;//影行列を現世界行列にかける

            /*　必要なモデルメッシュの数だけループ*/
            foreach (ModelMesh mesh in animator.Model.Meshes)
            {
                //指定のエフェクトを使用して描画
                foreach (Effect ef in mesh.Effects)
                {
                    // Every effect switches to the "Shadow" technique, replacing whatever Draw
                    // chose; Draw sets its own technique again on each call.
                    ef.CurrentTechnique = ef.Techniques["Shadow"];
                    ef.Parameters["View"].SetValue(viewMatrix);
                    ef.Parameters["Projection"].SetValue(projectionMatrix);
                    ef.Parameters["World"].SetValue(plusWorld);
                }
                mesh.Draw();
            }
            core.hitFlash = false;//描画が終わったら解除
        }
    }

    //主に使うキャラ自機　たくさんアニメ繋げられます
    public class ClassLastParts : ClassCommonAnm
    {
        /// <summary>
        /// One controller per action. CreateAnm assigns wait, punch, faint, down, run and fire; it
        /// leaves the other fields as they are.
        /// </summary>
        public AnimationController runAnime, handAnime, jampAnime, waitAnime, downAnime, walkAnime, punchAnime, faintAnime, climbAnime, fireAnime, trunAnime;
        /// <summary>
        /// The controller currently playing. SetSpeed and UpdateAnm act on it.
        /// </summary>
        private AnimationController nextControllerL;
        /// <summary>
        /// The controller being faded out after a switch. It becomes null once the fade ends.
        /// </summary>
        private AnimationController blendControllerL;
        /// <summary>
        /// The blend weight pushed to the bone poses. SetAnm sets it to 1 and UpdateAnm lowers it
        /// to 0.
        /// </summary>
        private float blendFactor = 0.0f;
        //シールドなくなるよなもの
        public override void Lost()
        {
            // Both references are dropped before the disposals, so neither keeps pointing at a
            // disposed controller.
            nextControllerL = null;
            blendControllerL = null;
            if (runAnime != null) runAnime.Dispose();
            runAnime = null;
            if (handAnime != null) handAnime.Dispose();
            handAnime = null;
            if (jampAnime != null) jampAnime.Dispose();
            jampAnime = null;
            if (waitAnime != null) waitAnime.Dispose();
            waitAnime = null;
            if (downAnime != null) downAnime.Dispose();
            downAnime = null;
            if (walkAnime != null) walkAnime.Dispose();
            walkAnime = null;
            if (punchAnime != null) punchAnime.Dispose();
            punchAnime = null;
            if (faintAnime != null) faintAnime.Dispose();
            faintAnime = null;
            if (climbAnime != null) climbAnime.Dispose();
            climbAnime = null;
            if (fireAnime != null) fireAnime.Dispose();
            fireAnime = null;
            if (trunAnime != null) trunAnime.Dispose();
            trunAnime = null;
        }

        //自分のクローンをつくります
        public override ClassParts Clone()
        {
            // Same as Clone(false).
            return Clone(false);
        }
        //自分のクローンをつくります 引数に真を入れるとアニメーションも可能な限り複製します
        public override ClassParts Clone(bool flag)
        {
            // The copy shares the model, core, bullet, bone and animator references with this
            // instance. The controllers and blend state are not copied, so they start as null and
            // zero.
            ClassLastParts nb = new ClassLastParts();
            nb.action = action;
            nb.model = model;
            nb.size = size;
            nb.bs = bs;
            nb.no = no;
            nb.type = type;
            nb.core = core;
            nb.actionFlag = actionFlag;
            // SetAction runs after action and actionFlag are copied, so it sees the source's
            // values.
            nb.SetAction();//[的な状態をも記憶するため
            nb.box = box;
            nb.boxSize = boxSize;
            nb.bullet = bullet;
            nb.addPosition = addPosition;
            nb.hitFlag = hitFlag;
            nb.bone = bone;
            nb.drawType = drawType;
            nb.hb = hb;
            nb.animator = animator;//コレ以外はつぎはぎです　すいません

            return nb;
        }

        ~ClassLastParts() { }

        //アニメーションを作成するメソッド
        public override void CreateAnm(Game1 g, Model model)
        {
            //モデルに追加アニメーションを付加
            animator = new ModelAnimator(g, model);
            //アニメーションを一定間隔に設定
            //一定間隔アニメーションを生成
            waitAnime = new AnimationController(g, animator.Animations["wait"]);
            // Each controller plays one named clip from the animator. handAnime, jampAnime,
            // walkAnime, climbAnime and trunAnime are not assigned here.
            punchAnime = new AnimationController(g, animator.Animations["punch"]);
            faintAnime = new AnimationController(g, animator.Animations["faint"]);
            downAnime = new AnimationController(g, animator.Animations["down"]);
            runAnime = new AnimationController(g, animator.Animations["run"]);
            fireAnime = new AnimationController(g, animator.Animations["fire"]);

            //初期設定
            foreach (var bonePose in animator.BonePoses)
            {
                // Every bone pose starts on the wait clip. nextControllerL matches, so the first
                // UpdateAnm keeps the wait clip.
                bonePose.CurrentController = waitAnime;
            }
            nextControllerL = waitAnime;

            //表示しない位置に設定
            animator.World = Matrix.CreateTranslation(new Vector3(-1000, 10000, 1000));
        }

        //アニメーションを設定するメソッド
        //blendControllerLは一つ前のunimationControllerで、nextContrller
        //が次のunimationControllerであり、alphaを用いてblend率を
        //０から１へ増加させる
        public override void SetAnm(Attack attack)
        {
            bool oneShot = false;
            // Repeating the current action returns early, so a looping clip is not reset and no
            // new blend starts.
            if (this.attack != attack)
            {
                // The controller that was playing becomes the blend source at full weight, and
                // UpdateAnm then fades it out over about 20 calls.
                blendControllerL = nextControllerL;
                blendFactor = 1.0f;
            }
            else
            {
                return;
            }

            //引数によって設定するアニメーションを変える
            switch (attack)
            {
                case XNAseries2.Attack.Run:
                    nextControllerL = runAnime;
                    break;
                case XNAseries2.Attack.Faint:
                    oneShot = true;
                    nextControllerL = faintAnime;
                    break;
                case XNAseries2.Attack.Baby:
                    oneShot = true;
                    nextControllerL = downAnime;
                    break;
                case XNAseries2.Attack.Jamp:
                    oneShot = true;
                    nextControllerL = jampAnime;
                    break;
                case XNAseries2.Attack.Punch:
                    oneShot = true;
                    nextControllerL = punchAnime;
                    break;
                case XNAseries2.Attack.Walk:
                    nextControllerL = walkAnime;
                    break;
                case XNAseries2.Attack.Trun:
                    nextControllerL = trunAnime;
                    break;
                case XNAseries2.Attack.Wait:
                    nextControllerL = waitAnime;
                    break;
                case XNAseries2.Attack.Fire:
                    oneShot = true;
                    nextControllerL = fireAnime;
                    break;
                // None leaves nextControllerL unchanged, so the blend source and the target are
                // the same controller.
                case XNAseries2.Attack.None:
                    break;
            }

            // One-shot actions turn looping off and rewind to zero, so the clip plays once from
            // the start each time the action is entered.
            if (oneShot)
            {
                if (nextControllerL != null)
                {
                    nextControllerL.IsLooping = false;
                    nextControllerL.ElapsedTime = 0;
                }
            }
            // The action is stored last, so a later call with the same value hits the early
            // return.
            this.attack = attack;
        }

        //アニメーションの速さを調整するメソッド
        public override void SetSpeed(float speed)
        {
            // The factor stays on the current controller after later switches.
            nextControllerL.SpeedFactor = speed;
        }


        //アニメーションを更新するメソッド
        //一定間隔調整だと考えられる
        public override void UpdateAnm()
        {
            // Every bone pose gets the same target, blend source and weight on each call.
            foreach (var bonePose in animator.BonePoses)
            {
                bonePose.CurrentController = nextControllerL;
                bonePose.CurrentBlendController = blendControllerL;
                bonePose.BlendFactor = blendFactor;
            }
            // For example, after a switch the weight goes 1.0, 0.95, 0.90 and so on. It reaches 0
            // after about 20 calls, and at that point the blend source is dropped.
            blendFactor -= 0.05f;
            if (blendFactor <= 0.0f)
            {
                // The clamp keeps the weight from going below zero between switches.
                blendFactor = 0f;
                blendControllerL = null;
            }

        }

    }
}
