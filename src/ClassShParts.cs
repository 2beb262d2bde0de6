/*
 * Draws a shield that fades out and is then flagged for removal. Update advances a local time that
 * drives the shader's translation and rotation amounts, lowers alpha once count passes 50 and sets
 * remove once count passes 100. Draw renders both faces of the model, and SetupEffect hands each
 * part's effect its matrices, alpha, timing and fixed lighting values. Clone copies the part's
 * settings into a fresh shield with count reset.
 */
#region Using Directives

using System;
using System.Linq;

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
    //シールドを表すクラス
    public class ClassShParts : ClassParts
    {
        /// <summary>
        /// Multiplied by time in SetupEffect. With time capped at duration, the shader gets at most
        /// 15 × 0.3 = 4.5 for translation and 58.1 × 0.3 ≈ 17.43 for rotation.
        /// </summary>
        private const float translationRate = 15.0f;
        private const float rotationRate = 58.1f;
        private const float duration = 0.3f;
        /// <summary>
        /// Starts at 0 and is not copied by Clone, so each clone restarts the effect timing.
        /// </summary>
        private float time;
        /// <summary>
        /// These lighting values are fixed per instance and sent to the shader on every draw.
        /// </summary>
        Vector3 lightPosition = Vector3.UnitY;
        Vector4 ambientColor = Color.DarkGray.ToVector4();
        Vector4 diffuseColor = Color.White.ToVector4();
        Vector4 specularColor = Color.White.ToVector4();
        float specularPower = 50.0f;

        public ClassShParts()
        { 
            // Clear runs first in both constructors, and dedStockFlag is set to false after it.
            Clear(HitBox.Sphere); 
            dedStockFlag = false;//消しちゃダメ
        }
        public ClassShParts(HitBox hb) 
        {
            Clear(hb); 
            dedStockFlag = false;//消しちゃダメ
        }
        public override ClassParts Clone()
        {
            // The copy shares the model, core, g, bullet and bone references. count is reset to 0
            // and remove to false, so the copy runs its fade again.
            ClassShParts nb = new ClassShParts(hb);
            nb.remove = false;
            nb.action = action;
            nb.position = position;
            nb.rotation = rotation;
            nb.size = size;
            nb.sizeZ = sizeZ;
            nb.sizeX = sizeX;
            nb.sizeY = sizeY;
            nb.Model = model;
            nb.dedStockFlag = false;
            nb.bs = bs;
            nb.reload = reload;
            nb.speed = speed;
            nb.no = no;
            nb.laserStatus = laserStatus;
            nb.type = type;
            nb.hitLost = hitLost;
            nb.core = core;
            nb.useStamina = useStamina;
            nb.damege = damege;
            nb.g = g;
            nb.lighting = lighting;
            nb.actionFlag = actionFlag;
            nb.shadowFlag = shadowFlag;
            nb.box = box;
            nb.blink = blink;
            nb.boxSize = boxSize;
            nb.bullet = bullet;
            nb.addPosition = addPosition;
            nb.hitFlag = hitFlag;
            nb.refPower = refPower;
            nb.bone = bone;
            nb.drawType = drawType;
            nb.hb = hb;
            nb.blinkCount = blinkCount;
            nb.count = 0;
            nb.fogFlag = fogFlag;
            nb.alpha = alpha;
            nb.param = param;
            nb.visible = visible;
            nb.bulletType = bulletType;
            nb.explCount = explCount;
            return nb;
        }

        //毎フレーム行われる処理
        public override void Update()
        {
            //時間を進める
            float ds = (float)g.gameTime.ElapsedGameTime.TotalSeconds;
            // Time grows at a tenth of real time and stops at 0.3. At 60 frames per second that is
            // about 0.00167 per frame, so the cap is reached after roughly 180 frames.
            time = Math.Min(duration, time + ds / 10.0f);

            //エフェクトの重り
            if (count > 50 && alpha >= 0.02f)
            {
                // From count 51, alpha drops by 0.02 per update while it is at least 0.02.
                // Starting at 1.0, it gets close to 0 after about 50 updates.
                alpha -= 0.02f;
            }
            //一定カウントが来たら対象から削除。消しちゃダメ。動かすだけ
            if (count > 100)
            {
                dedStockFlag = false;//ボディかられたのの構造に関係有り。ここでは消すな
                // The part is only flagged here, and Draw returns early once the flag is true.
                remove = true;
            }

            base.Update();
        }

        //3D描画描画メソッド
        public override void Draw(Matrix projectionMatrix, Matrix viewMatrix, DrawType dt)
        {
            //無用だったら終了
            if (!visible || model == null || dt != drawType || remove) return;

            //両面描画する
            RenderState rs = Game1.graphics.GraphicsDevice.RenderState;
            // Culling is turned off so both faces show, and it is set back after all meshes are
            // drawn.
            rs.CullMode = CullMode.None;

            //インスタンスを作る
            Matrix[] transforms = new Matrix[model.Bones.Count];

            //記憶位置を作る
            model.CopyAbsoluteBoneTransformsTo(transforms);
            //　必要なモデルメッシュの数だけループ
            foreach (ModelMesh mesh in model.Meshes)
            {
                // SetupEffect runs for each part and uses the absolute transform of the mesh's
                // parent bone taken from transforms.
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    //エフェクト設定
                    SetupEffect(transforms, mesh, part, projectionMatrix, viewMatrix);
                }
                mesh.Draw();
            }
            rs.CullMode = CullMode.CullCounterClockwiseFace;//回転方向元に戻す
        }
        private void SetupEffect(Matrix[] transforms, ModelMesh mesh, ModelMeshPart part,
Matrix projectionMatrix, Matrix viewMatrix)
        {
            // The Y scale takes sizeZ and the Z scale takes sizeY. This pairs with the quarter
            // turn about X that follows, which swaps those two axes.
            Matrix world = Matrix.CreateScale(size * sizeX, size * sizeZ, size * sizeY) *//xとzは反対
                Matrix.CreateRotationX((float)Math.PI / 2.0f) *//回転は逆
                Matrix.CreateFromQuaternion(rotation) *//z軸回転
                Matrix.CreateTranslation(position);//位置座標

            Effect ef = part.Effect;
            ef.Parameters["alpha"].SetValue(alpha);//不透明度設定
            ef.Parameters["TranslationAmount"].SetValue(translationRate * time);
            ef.Parameters["RotationAmount"].SetValue(rotationRate * time);
            // The raw time is also passed on its own, next to the two amounts derived from it.
            ef.Parameters["time"].SetValue(time);

            /* set the relevant effect parameters */
            ef.Parameters["WorldViewProjection"].SetValue(transforms[mesh.ParentBone.Index]
                * world * viewMatrix * projectionMatrix);
            // The bone transform comes first, so the mesh's own placement inside the model is
            // applied before the world matrix.
            ef.Parameters["World"].SetValue(transforms[mesh.ParentBone.Index] * world);
            // The eye position comes from g.space.position.
            ef.Parameters["eyePosition"].SetValue(g.space.position);
            ef.Parameters["lightPosition"].SetValue(lightPosition);
            ef.Parameters["ambientColor"].SetValue(ambientColor);
            ef.Parameters["diffuseColor"].SetValue(diffuseColor);
            ef.Parameters["specularColor"].SetValue(specularColor);
            ef.Parameters["specularPower"].SetValue(specularPower);
        }
    }
}
