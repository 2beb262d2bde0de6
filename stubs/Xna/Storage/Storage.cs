// Stand-in for the XNA Framework 3.1 (not the real library): the one storage device, whose containers are folders under the user's saved-games folder.
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice() { }
        public bool IsConnected => true;
        public StorageContainer OpenContainer(string titleName)
        {
            if (string.IsNullOrEmpty(titleName)) throw new ArgumentNullException(nameof(titleName));
            return new StorageContainer(titleName);
        }
    }

    // Path is <Personal>/SavedGames/<entry assembly name>/<titleName>/AllPlayers ($HOME on Linux), created when missing.
    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string titleName)
        {
            string game = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SavedGames", game, titleName, "AllPlayers");
            Directory.CreateDirectory(Path);
        }
        public string Path { get; }
        public void Dispose() { }
    }
}
