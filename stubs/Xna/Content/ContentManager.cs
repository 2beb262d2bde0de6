// Stand-in for the XNA Framework 3.1 (not the real library): ContentManager loading the blank placeholder files under RootDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    // An asset NAME is the file NAME.png (textures), NAME.x (models, see XFile), NAME.fx (effects, content ignored)
    // or NAME.txt for a type read by a game ContentTypeReader (each line names another asset, see ContentReader.ReadObject).
    public class ContentManager : IDisposable
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        readonly List<IDisposable> disposables = new List<IDisposable>();
        static List<ContentTypeReader> readers;

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "") { }
        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            RootDirectory = rootDirectory ?? throw new ArgumentNullException(nameof(rootDirectory));
        }

        public IServiceProvider ServiceProvider { get; }
        public string RootDirectory { get; set; }

        internal GraphicsDevice Device =>
            (ServiceProvider.GetService(typeof(IGraphicsDeviceService)) as IGraphicsDeviceService)?.GraphicsDevice
            ?? throw new InvalidOperationException("No IGraphicsDeviceService with a GraphicsDevice is registered.");

        public virtual T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName)) throw new ArgumentNullException(nameof(assetName));
            string key = assetName.Replace('\\', '/');
            if (!loaded.TryGetValue(key, out object asset))
            {
                asset = Read<T>(key);
                loaded[key] = asset;
            }
            if (asset is T t) return t;
            throw new ContentLoadException($"Error loading \"{assetName}\": it was loaded before as {asset.GetType().Name}, not {typeof(T).Name}.");
        }

        object Read<T>(string name)
        {
            Type type = typeof(T);
            string ext = type == typeof(Model) ? ".x" : typeof(Texture).IsAssignableFrom(type) ? ".png" : type == typeof(Effect) ? ".fx" : ".txt";
            // Names resolve to raw files under RootDirectory, not to the compiled .xnb files that
            // XNA's ContentManager reads.
            string file = Path.Combine(RootDirectory, name + ext);
            if (!File.Exists(file)) throw new ContentLoadException($"Error loading \"{name}\". File not found: {file}");
            object asset;
            if (type == typeof(Model)) asset = XFile.Load(this, name, File.ReadAllText(file));
            else if (ext == ".png")
            {
                byte[] h = new byte[24];
                using (FileStream s = File.OpenRead(file)) s.Read(h, 0, 24);
                if (h[1] != 'P' || h[2] != 'N' || h[3] != 'G' || h[12] != 'I' || h[15] != 'R') throw new ContentLoadException($"Error loading \"{name}\": {file} is not a PNG.");
                // Only the PNG header is read, for the IHDR width and height; the texture's pixels
                // stay blank, whereas XNA loads the image data.
                int w = h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], ht = h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23];
                // A texture asked for as the abstract Texture (the sky's) is a blank cube map of the image's width.
                asset = type == typeof(Texture2D) ? new Texture2D(Device, w, ht, 1, TextureUsage.None, SurfaceFormat.Color)
                    : (object)new TextureCube(Device, w, 1, TextureUsage.None, SurfaceFormat.Color);
            }
            else if (ext == ".fx") asset = new Effect(Device, File.ReadAllBytes(file), CompilerOptions.None, null);
            else
            {
                ContentTypeReader reader = FindReader(t => t == type) ?? throw new ContentLoadException($"Error loading \"{name}\": no ContentTypeReader for {type}.");
                using (ContentReader input = new ContentReader(this, File.OpenRead(file))) asset = reader.Read(input, null);
            }
            Track(asset);
            return asset;
        }

        internal void Track(object asset) { if (asset is IDisposable d) disposables.Add(d); }

        // The first non-abstract reader whose TargetType matches, in the loaded assemblies and those they reference.
        internal static ContentTypeReader FindReader(Func<Type, bool> match)
        {
            if (readers == null || !readers.Any(r => match(r.TargetType)))
            {
                var found = new List<ContentTypeReader>();
                var asms = AppDomain.CurrentDomain.GetAssemblies().ToList();
                var seen = new HashSet<string>(asms.Select(a => a.GetName().Name));
                string self = typeof(ContentManager).Assembly.GetName().Name;
                for (int i = 0; i < asms.Count; i++)
                {
                    AssemblyName[] refs = asms[i].GetReferencedAssemblies();
                    if (asms[i].GetName().Name != self && !refs.Any(r => r.Name == self)) continue;
                    foreach (AssemblyName r in refs)
                        if (seen.Add(r.Name)) try { asms.Add(Assembly.Load(r)); } catch (Exception) { }
                    Type[] types;
                    try { types = asms[i].GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (!t.IsAbstract && !t.ContainsGenericParameters && typeof(ContentTypeReader).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                            found.Add((ContentTypeReader)Activator.CreateInstance(t, true));
                }
                readers = found;
            }
            return readers.FirstOrDefault(r => match(r.TargetType));
        }

        public virtual void Unload()
        {
            foreach (IDisposable d in disposables) d.Dispose();
            disposables.Clear();
            loaded.Clear();
        }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { if (disposing) Unload(); }
    }
}
