using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// An object of the native licensing engine, held by its native handle; DelegateBridge implements the
    /// engine's interfaces over it.
    /// </summary>
    internal class CachedHandle
    {
        public CachedHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
