// Stand-in for the XNA Framework 3.1 (not the real library): ContentReader and the ContentTypeReader bases.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework.Content
{
    public sealed class ContentReader : BinaryReader
    {
        internal ContentReader(ContentManager contentManager, Stream input) : base(input) { ContentManager = contentManager; }

        public ContentManager ContentManager { get; }

        // A placeholder holds one asset name per line: the next line is loaded through the ContentManager
        // (so it is cached and shared); at the end of the file the object is default(T).
        public T ReadObject<T>()
        {
            var line = new StringBuilder();
            for (int c = BaseStream.ReadByte(); c >= 0 && c != '\n'; c = BaseStream.ReadByte()) line.Append((char)c);
            string name = line.ToString().Trim();
            return name.Length == 0 ? default(T) : ContentManager.Load<T>(name);
        }
    }

    public abstract class ContentTypeReader
    {
        protected ContentTypeReader(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        protected internal abstract object Read(ContentReader input, object existingInstance);
    }

    public abstract class ContentTypeReader<T> : ContentTypeReader
    {
        protected ContentTypeReader() : base(typeof(T)) { }
        protected internal override object Read(ContentReader input, object existingInstance)
        {
            return Read(input, existingInstance is T t ? t : default(T));
        }
        protected abstract T Read(ContentReader input, T existingInstance);
    }
}
