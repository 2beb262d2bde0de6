// Stand-in for the XNA Framework 3.1 (not the real library): Guide's storage-device selector, which picks the one device at once and calls back.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Calls the callback on the calling thread before returning, and every selector result gives
    /// back the same single device.
    /// </summary>
    public static class Guide
    {
        static readonly StorageDevice device = new StorageDevice();

        sealed class SelectorResult : IAsyncResult
        {
            internal SelectorResult(object state) { AsyncState = state; }
            internal bool Ended;
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            var result = new SelectorResult(state);
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            if (!(result is SelectorResult r)) throw new ArgumentException("Not a storage-device selector result.", nameof(result));
            if (r.Ended) throw new InvalidOperationException("EndShowStorageDeviceSelector was already called for this result.");
            r.Ended = true;
            return device;
        }
    }
}
