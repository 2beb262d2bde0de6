// Stand-in for the XNA Framework 3.1 (not the real library): Model, its bones, meshes, parts and effect collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Each mesh's Effects list is rebuilt whenever a part's Effect is set, and the bone transforms
    /// are composed in one pass over bones ordered parents first.
    /// </summary>
    public sealed class Model
    {
        internal Model(List<ModelBone> bones, List<ModelMesh> meshes)
        {
            Bones = new ModelBoneCollection(bones);
            Meshes = new ModelMeshCollection(meshes);
        }

        public ModelBoneCollection Bones { get; }
        public ModelMeshCollection Meshes { get; }
        public object Tag { get; set; }

        // Bones are stored parents first, so one pass composes each local transform with its parent's absolute one.
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            if (destinationBoneTransforms == null) throw new ArgumentNullException(nameof(destinationBoneTransforms));
            if (destinationBoneTransforms.Length < Bones.Count) throw new ArgumentOutOfRangeException(nameof(destinationBoneTransforms));
            foreach (ModelBone b in Bones)
                destinationBoneTransforms[b.Index] = b.Parent == null ? b.Transform : b.Transform * destinationBoneTransforms[b.Parent.Index];
        }
    }

    public sealed class ModelBone
    {
        internal ModelBone(string name, int index, ModelBone parent, Matrix transform)
        {
            Name = name; Index = index; Parent = parent; Transform = transform;
        }

        public string Name { get; }
        public int Index { get; }
        public ModelBone Parent { get; }
        public Matrix Transform { get; set; }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> list) : base(list) { }
    }

    public sealed class ModelMesh
    {
        readonly List<Effect> effects = new List<Effect>();
        internal ModelMesh(ModelBone parentBone, BoundingSphere boundingSphere, List<ModelMeshPart> parts)
        {
            ParentBone = parentBone; BoundingSphere = boundingSphere;
            Effects = new ModelEffectCollection(effects);
            MeshParts = new ModelMeshPartCollection(parts);
            foreach (ModelMeshPart p in parts) p.mesh = this;
            UpdateEffects();
        }

        public ModelBone ParentBone { get; }
        public BoundingSphere BoundingSphere { get; }
        public ModelEffectCollection Effects { get; }
        public ModelMeshPartCollection MeshParts { get; }

        // Effects lists each distinct effect of the parts, so it follows every part.Effect replacement.
        internal void UpdateEffects()
        {
            effects.Clear();
            foreach (ModelMeshPart p in MeshParts) if (p.Effect != null && !effects.Contains(p.Effect)) effects.Add(p.Effect);
        }

        // Nothing is drawn: each effect's passes are begun and ended as a real draw would.
        public void Draw() { Draw(SaveStateMode.None); }

        public void Draw(SaveStateMode saveStateMode)
        {
            // Each part begins its own effect, so an effect shared by two parts is begun and ended
            // twice, unlike XNA, which walks Effects and draws every part of one effect inside a
            // single Begin.
            foreach (ModelMeshPart p in MeshParts)
            {
                Effect e = p.Effect;
                if (e == null) continue;
                e.Begin(saveStateMode);
                if (e.CurrentTechnique != null)
                    foreach (EffectPass pass in e.CurrentTechnique.Passes) { pass.Begin(); pass.End(); }
                e.End();
            }
        }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> list) : base(list) { }
    }

    public sealed class ModelMeshPart
    {
        internal ModelMesh mesh;
        Effect effect;
        internal ModelMeshPart(Effect effect) { this.effect = effect; }

        public Effect Effect
        {
            get { return effect; }
            set { effect = value; mesh?.UpdateEffects(); }
        }
    }

    public sealed class ModelMeshPartCollection : ReadOnlyCollection<ModelMeshPart>
    {
        internal ModelMeshPartCollection(IList<ModelMeshPart> list) : base(list) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> list) : base(list) { }
    }
}
