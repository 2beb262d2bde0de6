/*
 * Describes an effect part that copies its state in Clone and draws its model only when it is
 * visible, has a model and matches the requested draw type. Draw builds one world matrix from the
 * size fields, a fixed quarter turn about X, the orientation quaternion and the position. It then
 * places every mesh by its parent bone's absolute transform times that world matrix.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNAseries2
{
    public class ClassEfParts : ClassParts
    {
        /// <summary>
        /// Clears the base state with a sphere hit box; the other constructor takes the hit box
        /// shape instead.
        /// </summary>
        public ClassEfParts()
        {
            base.Clear(HitBox.Sphere);
            this.dedStockFlag = false;
        }

        public ClassEfParts(HitBox hb)
        {
            base.Clear(hb);
            this.dedStockFlag = false;
        }
        /// <summary>
        /// The copy is built with this part's hit box and takes its settings, but remove,
        /// dedStockFlag and count are reset so the clone starts as a fresh, live part.
        /// </summary>
        public override ClassParts Clone()
        {
            ClassEfParts cp = new ClassEfParts(base.hb);
            cp.remove = false;
            cp.action = this.action;
            cp.position = this.position;
            cp.rotation = this.rotation;
            cp.size = this.size;
            cp.sizeZ = this.sizeZ;
            cp.sizeX = this.sizeX;
            cp.sizeY = this.sizeY;
            cp.Model = this.model;

            cp.dedStockFlag = false;
            cp.bs = this.bs;
            cp.reload = this.reload;
            cp.speed = this.speed;
            cp.no = this.no;
            cp.laserStatus = this.laserStatus;
            cp.type = this.type;
            // 当たり判定でレーザー判定を無効にするもの
            cp.hitLost = this.hitLost;
            
            cp.core = this.core;
            cp.useStamina = this.useStamina;
            cp.damege = this.damege;
            cp.g = this.g;
            cp.lighting = this.lighting;

            cp.actionFlag = this.actionFlag;
            cp.shadowFlag = this.shadowFlag;
            cp.box = this.box;
            cp.blink = this.blink;
            cp.boxSize = this.boxSize;
            cp.bullet = this.bullet;
            cp.addPosition = this.addPosition;
            cp.hitFlag = this.hitFlag;
            cp.refPower = this.refPower;
            cp.bone = this.bone;
            cp.drawType = this.drawType;

            cp.hb = this.hb;
            cp.blinkCount = this.blinkCount;
            // The clone's counter restarts at zero instead of inheriting this part's progress.
            cp.count = 0;
            cp.fogFlag = this.fogFlag;
            cp.alpha = this.alpha;
            cp.param = this.param;
            cp.visible = this.visible;
            cp.bulletType = this.bulletType;
            cp.explCount = this.explCount;
            return cp;
        }

        /// <summary>
        /// 描画用
        /// </summary>
        /// <param name="projectionMatrix"></param>
        /// <param name="viewMatrix"></param>
        public override void Draw(Matrix projectionMatrix, Matrix viewMatrix, DrawType dt)
        {
            Matrix world;
            Matrix[] transforms;

            // Each of these three checks returns before any matrix work, so an invisible,
            // model-less or wrong-pass part costs nothing.
            if (!visible)
                return;

            if (model == null)
                return;
            if (dt != drawType)
                return;
            // Matrices apply left to right: scale, then the quarter turn, then rotation, then
            // translation. The Y and Z slots take sizeZ and sizeY, so size 2, sizeX 1, sizeZ 3,
            // sizeY 0.5 scales by (2, 6, 1).
            world = Matrix.CreateScale(size * sizeX, size * sizeZ, size * sizeY) * Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateFromQuaternion(rotation) * Matrix.CreateTranslation(position);

            // Absolute bone transforms let each mesh sit relative to the model root before the
            // world matrix is applied.
            transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Every effect on the model's meshes must expose World, View and Projection
                    // parameters for this loop to set them.
                    effect.Parameters["World"].SetValue(transforms[mesh.ParentBone.Index] * world);
                    effect.Parameters["View"].SetValue(viewMatrix);
                    effect.Parameters["Projection"].SetValue(projectionMatrix);
                }
                mesh.Draw();
            }
        }
    }
}
