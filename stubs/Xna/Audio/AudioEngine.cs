// Stand-in for the XNA Framework 3.1 (not the real library): XACT engine and banks, which open their files and play nothing.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine : IDisposable
    {
        public AudioEngine(string settingsFile) { File.OpenRead(settingsFile).Dispose(); }
        public bool IsDisposed { get; private set; }
        public void Update() { if (IsDisposed) throw new ObjectDisposedException(nameof(AudioEngine)); }
        public void Dispose() { IsDisposed = true; }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            if (audioEngine == null) throw new ArgumentNullException(nameof(audioEngine));
            File.OpenRead(nonStreamingWaveBankFilename).Dispose();
        }
    }

    // The bank file is a blank placeholder, so every cue name is taken as one of its cues.
    public class SoundBank
    {
        readonly AudioEngine engine;
        public SoundBank(AudioEngine audioEngine, string filename)
        {
            engine = audioEngine ?? throw new ArgumentNullException(nameof(audioEngine));
            File.OpenRead(filename).Dispose();
        }
        public Cue GetCue(string name)
        {
            if (engine.IsDisposed) throw new ObjectDisposedException(nameof(AudioEngine));
            return new Cue(name ?? throw new ArgumentNullException(nameof(name)));
        }
        public void PlayCue(string name) { GetCue(name).Play(); }
    }
}
