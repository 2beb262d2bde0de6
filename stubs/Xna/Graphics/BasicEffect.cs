// Stand-in for the XNA Framework 3.1 (not the real library): BasicEffect, whose properties live in its named parameters.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Each property reads and writes a named parameter of the blank effect, so clones and lookups
    /// by name see the same values, and each light is made on first use over its DirLight0 to
    /// DirLight2 parameters.
    /// </summary>
    public class BasicEffect : Effect
    {
        BasicDirectionalLight light0, light1, light2;

        /// <summary>
        /// effectPool is ignored here, unlike XNA, which shares parameters through it.
        /// </summary>
        public BasicEffect(GraphicsDevice device, EffectPool effectPool) : base(device, (Effect)null)
        {
            World = View = Projection = Matrix.Identity;
            DiffuseColor = SpecularColor = Vector3.One;
            SpecularPower = 16;
            Alpha = 1;
            FogEnd = 1;
        }

        protected BasicEffect(GraphicsDevice device, BasicEffect clone) : base(device, clone) { }

        public override Effect Clone(GraphicsDevice device) => new BasicEffect(device, this);

        public Matrix World { get => Parameters["World"].GetValueMatrix(); set => Parameters["World"].SetValue(value); }
        public Matrix View { get => Parameters["View"].GetValueMatrix(); set => Parameters["View"].SetValue(value); }
        public Matrix Projection { get => Parameters["Projection"].GetValueMatrix(); set => Parameters["Projection"].SetValue(value); }
        public Vector3 DiffuseColor { get => V3("DiffuseColor"); set => Parameters["DiffuseColor"].SetValue(value); }
        public Vector3 SpecularColor { get => V3("SpecularColor"); set => Parameters["SpecularColor"].SetValue(value); }
        public float SpecularPower { get => F("SpecularPower"); set => Parameters["SpecularPower"].SetValue(value); }
        public float Alpha { get => F("Alpha"); set => Parameters["Alpha"].SetValue(value); }
        public Vector3 AmbientLightColor { get => V3("AmbientLightColor"); set => Parameters["AmbientLightColor"].SetValue(value); }
        public bool LightingEnabled { get => B("LightingEnabled"); set => Parameters["LightingEnabled"].SetValue(value); }
        public bool FogEnabled { get => B("FogEnabled"); set => Parameters["FogEnabled"].SetValue(value); }
        public Vector3 FogColor { get => V3("FogColor"); set => Parameters["FogColor"].SetValue(value); }
        public float FogStart { get => F("FogStart"); set => Parameters["FogStart"].SetValue(value); }
        public float FogEnd { get => F("FogEnd"); set => Parameters["FogEnd"].SetValue(value); }

        public BasicDirectionalLight DirectionalLight0 => light0 ??= new BasicDirectionalLight(Parameters, "DirLight0");
        public BasicDirectionalLight DirectionalLight1 => light1 ??= new BasicDirectionalLight(Parameters, "DirLight1");
        public BasicDirectionalLight DirectionalLight2 => light2 ??= new BasicDirectionalLight(Parameters, "DirLight2");

        // The usual three-light rig: a warm key light, a fill light without highlights, and a back light.
        public void EnableDefaultLighting()
        {
            LightingEnabled = true;
            AmbientLightColor = new Vector3(0.05333332f, 0.09882354f, 0.1819608f);
            DirectionalLight0.Set(new Vector3(-0.5265408f, -0.5735765f, -0.6275069f), new Vector3(1, 0.9607844f, 0.8078432f), new Vector3(1, 0.9607844f, 0.8078432f));
            DirectionalLight1.Set(new Vector3(0.7198464f, 0.3420201f, 0.6040227f), new Vector3(0.9647059f, 0.7607844f, 0.4078432f), Vector3.Zero);
            DirectionalLight2.Set(new Vector3(0.4545195f, -0.7660444f, 0.4545195f), new Vector3(0.3231373f, 0.3607844f, 0.3937255f), new Vector3(0.3231373f, 0.3607844f, 0.3937255f));
        }

        Vector3 V3(string name) => Parameters[name].GetValueVector3();
        float F(string name) => Parameters[name].GetValueSingle();
        bool B(string name) => Parameters[name].GetValueBoolean();
    }

    public sealed class BasicDirectionalLight
    {
        readonly EffectParameter enabled, direction, diffuse, specular;

        internal BasicDirectionalLight(EffectParameterCollection parameters, string prefix)
        {
            enabled = parameters[prefix + "Enabled"];
            direction = parameters[prefix + "Direction"];
            diffuse = parameters[prefix + "DiffuseColor"];
            specular = parameters[prefix + "SpecularColor"];
        }

        public bool Enabled { get => enabled.GetValueBoolean(); set => enabled.SetValue(value); }
        public Vector3 Direction { get => direction.GetValueVector3(); set => direction.SetValue(value); }
        public Vector3 DiffuseColor { get => diffuse.GetValueVector3(); set => diffuse.SetValue(value); }
        public Vector3 SpecularColor { get => specular.GetValueVector3(); set => specular.SetValue(value); }

        internal void Set(Vector3 direction, Vector3 diffuseColor, Vector3 specularColor)
        {
            Enabled = true;
            Direction = direction;
            DiffuseColor = diffuseColor;
            SpecularColor = specularColor;
        }
    }
}
