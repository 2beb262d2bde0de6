// Stand-in for the XNA Framework 3.1 (not the real library): reader for the placeholder DirectX .x text models.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    // Frames (nested, depth first) become bones; each Mesh one ModelMesh on its frame's bone, with a bounding sphere
    // around its vertices and one part per Material (a BasicEffect, or the effect made by the ContentTypeReader whose
    // TargetType is named by `EffectInstance { "Name"; }`). AnimationSets with matrix keys (type 4) go to Model.Tag:
    // ["Animations"] = clip -> bone -> TimeSpan ticks -> local transform. Commas and semicolons are plain separators.
    internal static class XFile
    {
        sealed class Node
        {
            public string Type, Name;
            public readonly List<string> Data = new List<string>();
            public readonly List<Node> Kids = new List<Node>();
        }

        /// <summary>
        /// XNA loads models already built by the content pipeline; here the .x text is parsed every
        /// time the asset is first loaded.
        /// </summary>
        public static Model Load(ContentManager content, string assetName, string text)
        {
            int i = 0;
            Node root = Parse(Tokenize(text), ref i, new Node());
            var bones = new List<ModelBone>();
            var meshes = new List<(Node, ModelBone)>();
            var materials = new Dictionary<string, Node>();
            foreach (Node k in root.Kids) if (k.Type == "Material" && k.Name != null) materials[k.Name] = k;

            void Walk(Node n, ModelBone parent)
            {
                foreach (Node k in n.Kids)
                    if (k.Type == "Frame")
                    {
                        Node m = k.Kids.FirstOrDefault(c => c.Type == "FrameTransformMatrix");
                        var b = new ModelBone(k.Name ?? "", bones.Count, parent, m == null ? Matrix.Identity : ToMatrix(m.Data, 0));
                        bones.Add(b);
                        Walk(k, b);
                    }
                    else if (k.Type == "Mesh") meshes.Add((k, parent));
            }
            // One top frame is the root bone; otherwise (several, or a mesh outside any frame) an unnamed root is added.
            ModelBone top = null;
            if (root.Kids.Count(k => k.Type == "Frame") != 1 || root.Kids.Any(k => k.Type == "Mesh"))
                bones.Add(top = new ModelBone("", 0, null, Matrix.Identity));
            Walk(root, top);

            var model = new Model(bones, meshes.Select(m => BuildMesh(content, assetName, m.Item1, m.Item2, materials)).ToList());

            Node tpsNode = root.Kids.FirstOrDefault(k => k.Type.EndsWith("TicksPerSecond"));
            double tps = tpsNode != null && tpsNode.Data.Count > 0 ? F(tpsNode.Data[0]) : 4800;
            var anims = new Dictionary<string, Dictionary<string, SortedList<long, Matrix>>>();
            foreach (Node set in root.Kids.Where(k => k.Type == "AnimationSet"))
            {
                var clip = anims[set.Name ?? ""] = new Dictionary<string, SortedList<long, Matrix>>();
                foreach (Node a in set.Kids.Where(k => k.Type == "Animation"))
                {
                    string bone = a.Kids.FirstOrDefault(c => c.Type == "ref")?.Name;
                    if (bone == null) continue;
                    var keys = clip[bone] = new SortedList<long, Matrix>();
                    foreach (Node key in a.Kids.Where(c => c.Type == "AnimationKey" && c.Data.Count > 1 && c.Data[0] == "4"))
                        for (int j = 0, p = 2, n = int.Parse(key.Data[1]); j < n; j++, p += 2 + int.Parse(key.Data[p + 1]))
                            keys[(long)Math.Round(F(key.Data[p]) * TimeSpan.TicksPerSecond / tps)] = ToMatrix(key.Data, p + 2);
                }
            }
            if (anims.Count > 0) model.Tag = new Dictionary<string, object> { ["Animations"] = anims };
            return model;
        }

        static ModelMesh BuildMesh(ContentManager content, string assetName, Node mesh, ModelBone bone, Dictionary<string, Node> materials)
        {
            int n = mesh.Data.Count > 0 ? int.Parse(mesh.Data[0]) : 0;
            var pts = Enumerable.Range(0, n).Select(v => new Vector3(F(mesh.Data[1 + 3 * v]), F(mesh.Data[2 + 3 * v]), F(mesh.Data[3 + 3 * v]))).ToList();
            Vector3 center = Vector3.Zero;
            float radius = 0;
            if (n > 0)
            {
                Vector3 min = pts.Aggregate(Vector3.Min), max = pts.Aggregate(Vector3.Max);
                center = (min + max) * 0.5f;
                radius = pts.Max(p => Vector3.Distance(p, center));
            }
            Node list = mesh.Kids.FirstOrDefault(c => c.Type == "MeshMaterialList");
            var mats = list == null ? new List<Node>() : list.Kids
                .Select(c => c.Type == "ref" && c.Name != null && materials.TryGetValue(c.Name, out Node m) ? m : c)
                .Where(c => c.Type == "Material").ToList();
            if (mats.Count == 0) mats.Add(null);
            // Each part gets a default BasicEffect: the Material's colours and texture are
            // dropped, whereas XNA's model processor carries them into the effect.
            var parts = mats.Select(m => new ModelMeshPart(CreateEffect(content, assetName, m))).ToList();
            return new ModelMesh(bone, new BoundingSphere(center, radius), parts);
        }

        static Effect CreateEffect(ContentManager content, string assetName, Node material)
        {
            Node ei = material?.Kids.FirstOrDefault(c => c.Type == "EffectInstance");
            Effect effect;
            if (ei != null && ei.Data.Count > 0)
            {
                string name = ei.Data[0];
                ContentTypeReader reader = ContentManager.FindReader(t => t.Name == name)
                    ?? throw new ContentLoadException($"Error loading \"{assetName}\": no ContentTypeReader for the effect {name}.");
                // The custom effect's reader is given an empty stream, so it reads no parameters
                // from the model file, unlike XNA, where they come from the compiled asset.
                using (var input = new ContentReader(content, new MemoryStream()))
                    effect = (Effect)reader.Read(input, null);
            }
            else effect = new BasicEffect(content.Device, null);
            content.Track(effect);
            return effect;
        }

        static float F(string s) => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        static Matrix ToMatrix(List<string> d, int p) => new Matrix(
            F(d[p]), F(d[p + 1]), F(d[p + 2]), F(d[p + 3]), F(d[p + 4]), F(d[p + 5]), F(d[p + 6]), F(d[p + 7]),
            F(d[p + 8]), F(d[p + 9]), F(d[p + 10]), F(d[p + 11]), F(d[p + 12]), F(d[p + 13]), F(d[p + 14]), F(d[p + 15]));

        // Tokens: { } "strings" (kept with their opening quote) and runs of other characters; the xof header and
        // // or # comments are skipped.
        static List<string> Tokenize(string s)
        {
            var toks = new List<string>();
            int i = s.StartsWith("xof") ? s.IndexOf('\n') + 1 : 0;
            if (i < 0) i = s.Length;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c) || c == ',' || c == ';') i++;
                else if (c == '#' || c == '/' && i + 1 < s.Length && s[i + 1] == '/') { i = s.IndexOf('\n', i); if (i < 0) i = s.Length; }
                else if (c == '{' || c == '}') { toks.Add(c.ToString()); i++; }
                else if (c == '"')
                {
                    int e = s.IndexOf('"', i + 1);
                    if (e < 0) e = s.Length;
                    toks.Add(s.Substring(i, e - i));
                    i = e + 1;
                }
                else
                {
                    int b = i;
                    while (i < s.Length && !char.IsWhiteSpace(s[i]) && ",;{}\"".IndexOf(s[i]) < 0) i++;
                    toks.Add(s.Substring(b, i - b));
                }
            }
            return toks;
        }

        // A letter-led token followed by `{` (or by a name and `{`) opens a child object; `{ name }` is a reference;
        // anything else is data.
        static Node Parse(List<string> t, ref int i, Node node)
        {
            while (i < t.Count)
            {
                string k = t[i++];
                if (k == "}") break;
                if (k == "{")
                {
                    var r = new Node { Type = "ref" };
                    while (i < t.Count && t[i] != "}") r.Name = Unquote(t[i++]);
                    i++;
                    node.Kids.Add(r);
                }
                else if ((char.IsLetter(k[0]) || k[0] == '_') && i < t.Count && (t[i] == "{" || t[i] != "}" && i + 1 < t.Count && t[i + 1] == "{"))
                {
                    var n = new Node { Type = k };
                    if (t[i] != "{") n.Name = Unquote(t[i++]);
                    i++;
                    node.Kids.Add(Parse(t, ref i, n));
                }
                else node.Data.Add(Unquote(k));
            }
            return node;
        }

        static string Unquote(string s) => s.Length > 0 && s[0] == '"' ? s.Substring(1) : s;
    }
}
