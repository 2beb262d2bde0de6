/*
 * Loads a sky model and its texture through the content pipeline and draws it with view and
 * projection matrices from the caller. SkyReader builds each Sky by reading the model first and
 * then the texture, so the written content must hold them in that order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace XNAseries2
{
    public class Sky
    {
        Model skyModel;
        Texture skyTexture;

        internal Sky(ContentReader input)
        {
            skyModel = input.ReadObject<Model>();
            skyTexture = input.ReadObject<Texture>();
        }

        public void Draw(Matrix view, Matrix projection)
        {
            foreach (ModelMesh mesh in skyModel.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Every effect gets the same world matrix, a quarter turn about X, and must
                    // expose World, View, Projection and Texture parameters.
                    effect.Parameters["World"].SetValue(Matrix.CreateRotationX(MathHelper.PiOver2));
                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);
                    effect.Parameters["Texture"].SetValue(skyTexture);
                }
                // SaveState restores the device render states after each mesh is drawn.
                mesh.Draw(SaveStateMode.SaveState);
            }
        }
    }

    public class SkyReader : ContentTypeReader<Sky>
    {
        protected override Sky Read(ContentReader input, Sky existingInstance)
        {
            return new Sky(input);
        }
    }
}
