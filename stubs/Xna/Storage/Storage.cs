// Stand-in for the XNA Framework 3.1 (not the real library): the one storage device, whose containers are folders under the user's saved-games folder.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice() { }
        public bool IsConnected => true;
        // The game is the entry assembly, or (under a host that loads it, such as a test runner) the caller.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageContainer OpenContainer(string titleName)
        {
            if (string.IsNullOrEmpty(titleName)) throw new ArgumentNullException(nameof(titleName));
            return new StorageContainer((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Name, titleName);
        }
    }

    // Path is <Personal>/SavedGames/<game assembly name>/<titleName>/AllPlayers ($HOME on Linux), created when missing.
    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string game, string titleName)
        {
            // On Linux that folder is $HOME, read here at each open (Mono reads it once per process).
            string home = Environment.OSVersion.Platform == PlatformID.Unix ? Environment.GetEnvironmentVariable("HOME") : null;
            Path = System.IO.Path.Combine(home ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SavedGames", game, titleName, "AllPlayers");
            Directory.CreateDirectory(Path);
        }
        public string Path { get; }
        public void Dispose() { }
    }
}
