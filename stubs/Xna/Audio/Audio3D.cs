// Stand-in for the XNA Framework 3.1 (not the real library): 3D listener and emitter.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioListener
    {
        public Vector3 Position { get; set; }
        public Vector3 Up { get; set; } = Vector3.Up;
    }

    public class AudioEmitter
    {
        public Vector3 Position { get; set; }
        public Vector3 Up { get; set; } = Vector3.Up;
        public float DopplerScale { get; set; } = 1f;
    }
}
