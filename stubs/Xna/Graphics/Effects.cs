// Stand-in for the XNA Framework 3.1 (not the real library): blank effects (no shader runs) whose parameters, techniques and passes keep what is set.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// No shader is ever made, and any parameter or technique name that is looked up is created
    /// then, each technique with one pass, unlike XNA, where an unknown name gives null; Begin, End
    /// and the pass calls only check their order.
    /// </summary>
    public class EffectPool
    {
    }

    public class Effect : GraphicsResource
    {
        bool begun;
        internal EffectPass activePass;

        /// <summary>
        /// effectCode is checked for null but never compiled, and options and pool are ignored,
        /// unlike XNA, which builds the effect from the code.
        /// </summary>
        public Effect(GraphicsDevice graphicsDevice, byte[] effectCode, CompilerOptions options, EffectPool pool)
            : this(graphicsDevice, (Effect)null)
        {
            if (effectCode == null) throw new ArgumentNullException(nameof(effectCode));
        }

        // A new effect, or a copy of cloneSource's parameter values and current technique.
        protected Effect(GraphicsDevice graphicsDevice, Effect cloneSource) : base(graphicsDevice)
        {
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection(this);
            if (cloneSource == null)
            {
                // A new effect's current technique is named after its runtime type, such as
                // "BasicEffect".
                CurrentTechnique = Techniques[GetType().Name];
                return;
            }
            foreach (EffectParameter p in cloneSource.Parameters) Parameters[p.Name].CopyFrom(p);
            foreach (EffectTechnique t in cloneSource.Techniques) _ = Techniques[t.Name];
            if (cloneSource.CurrentTechnique != null) CurrentTechnique = Techniques[cloneSource.CurrentTechnique.Name];
        }

        public EffectParameterCollection Parameters { get; }
        public EffectTechniqueCollection Techniques { get; }
        public EffectTechnique CurrentTechnique { get; set; }

        public virtual Effect Clone(GraphicsDevice device) => new Effect(device, this);

        public void Begin() => Begin(SaveStateMode.None);
        /// <summary>
        /// saveStateMode is ignored, unlike XNA, where SaveState has the device states put back at
        /// End.
        /// </summary>
        public void Begin(SaveStateMode saveStateMode)
        {
            if (begun) throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            begun = true;
        }

        public void End()
        {
            if (!begun) throw new InvalidOperationException("Begin must be called before End.");
            if (activePass != null) throw new InvalidOperationException("The current pass must be ended before the effect.");
            begun = false;
        }

        internal void BeginPass(EffectPass pass)
        {
            if (!begun) throw new InvalidOperationException("Effect.Begin must be called before a pass begins.");
            if (activePass != null) throw new InvalidOperationException("Another pass is active.");
            activePass = pass;
        }
    }

    public sealed class EffectParameter
    {
        object value;

        internal EffectParameter(string name) { Name = name; }
        public string Name { get; }

        public void SetValue(bool value) { this.value = value; }
        public void SetValue(int value) { this.value = value; }
        public void SetValue(float value) { this.value = value; }
        public void SetValue(Vector2 value) { this.value = value; }
        public void SetValue(Vector3 value) { this.value = value; }
        public void SetValue(Vector4 value) { this.value = value; }
        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Texture value) { this.value = value; }
        public void SetValue(float[] value) { this.value = value?.Clone(); }
        public void SetValue(Vector2[] value) { this.value = value?.Clone(); }

        public bool GetValueBoolean() => Get<bool>();
        public float GetValueSingle() => Get<float>();
        public Vector3 GetValueVector3() => Get<Vector3>();
        public Matrix GetValueMatrix() => Get<Matrix>();

        // Unset reads as zero, like an untouched shader constant; numbers convert, other mismatches throw InvalidCastException.
        T Get<T>() => value is T t ? t : value == null ? default : (T)Convert.ChangeType(value, typeof(T));

        internal void CopyFrom(EffectParameter source) { value = source.value is Array a ? a.Clone() : source.value; }
    }

    public sealed class EffectParameterCollection : IEnumerable<EffectParameter>
    {
        readonly Dictionary<string, EffectParameter> byName = new Dictionary<string, EffectParameter>();
        readonly List<EffectParameter> list = new List<EffectParameter>();

        internal EffectParameterCollection() { }

        // A blank effect declares every name it is asked for.
        public EffectParameter this[string name]
        {
            get
            {
                if (!byName.TryGetValue(name, out EffectParameter p))
                {
                    byName.Add(name, p = new EffectParameter(name));
                    list.Add(p);
                }
                return p;
            }
        }

        public IEnumerator<EffectParameter> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class EffectTechnique
    {
        internal EffectTechnique(Effect effect, string name)
        {
            Name = name;
            Passes = new EffectPassCollection(new EffectPass(effect));
        }
        public string Name { get; }
        public EffectPassCollection Passes { get; }
    }

    public sealed class EffectTechniqueCollection : IEnumerable<EffectTechnique>
    {
        readonly Effect effect;
        readonly Dictionary<string, EffectTechnique> byName = new Dictionary<string, EffectTechnique>();
        readonly List<EffectTechnique> list = new List<EffectTechnique>();

        internal EffectTechniqueCollection(Effect effect) { this.effect = effect; }

        // A blank effect has every technique it is asked for, each with one pass.
        public EffectTechnique this[string name]
        {
            get
            {
                if (!byName.TryGetValue(name, out EffectTechnique t))
                {
                    byName.Add(name, t = new EffectTechnique(effect, name));
                    list.Add(t);
                }
                return t;
            }
        }

        public IEnumerator<EffectTechnique> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class EffectPass
    {
        readonly Effect effect;

        internal EffectPass(Effect effect) { this.effect = effect; }

        public void Begin() { effect.BeginPass(this); }

        public void End()
        {
            if (effect.activePass != this) throw new InvalidOperationException("Begin must be called on this pass before End.");
            effect.activePass = null;
        }
    }

    public sealed class EffectPassCollection : IEnumerable<EffectPass>
    {
        readonly EffectPass[] passes;

        internal EffectPassCollection(params EffectPass[] passes) { this.passes = passes; }

        public EffectPass this[int index] => passes[index];
        public IEnumerator<EffectPass> GetEnumerator() => ((IEnumerable<EffectPass>)passes).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
