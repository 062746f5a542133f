using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A storage scope of the native licensing engine, held by its handle, that a licence record writes data into.
    /// </summary>
    internal sealed class SessionScope : CachedHandle
    {
        public SessionScope(IntPtr handle) : base(handle)
        {
        }
    }
}
