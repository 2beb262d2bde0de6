// Stand-in for the XNA Framework 3.1 (not the real library): Cue, which keeps its play state; no sound has a length here, so a played cue plays until it is stopped or disposed.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { AsAuthored }

    public class Cue : IDisposable
    {
        enum State { Prepared, Playing, Stopped }
        State state;
        internal Cue(string name) { Name = name; }
        public string Name { get; }
        public bool IsPlaying => state == State.Playing;
        public bool IsStopped => state == State.Stopped;
        public bool IsDisposed { get; private set; }
        void Check() { if (IsDisposed) throw new ObjectDisposedException(nameof(Cue), Name); }
        public void Play()
        {
            Check();
            if (state != State.Prepared) throw new InvalidOperationException("The cue has already been played.");
            state = State.Playing;
        }
        // Nothing pauses a cue here, so there is nothing to resume.
        public void Resume() { Check(); }
        public void Stop(AudioStopOptions options) { Check(); state = State.Stopped; }
        public void Apply3D(AudioListener listener, AudioEmitter emitter)
        {
            Check();
            if (listener == null) throw new ArgumentNullException(nameof(listener));
            if (emitter == null) throw new ArgumentNullException(nameof(emitter));
        }
        // A blank bank declares no variables to look up, so any name is accepted; nothing reads the value back.
        public void SetVariable(string name, float value) { Check(); if (name == null) throw new ArgumentNullException(nameof(name)); }
        public void Dispose() { if (!IsDisposed) { state = State.Stopped; IsDisposed = true; } }
    }
}
