using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An object of the native licensing engine, held by its native handle; the engine's
/// interfaces are implemented over it (NativeDelegateFactory).
/// </summary>
internal class HookHandle : IDisposable
{
    public HookHandle(IntPtr handle)
    {
        Handle = handle;
    }

    public IntPtr Handle { get; private set; }

    public void Dispose()
    {
        if (Handle != IntPtr.Zero)
        {
            HandleRelease.Release(Handle);
            Handle = IntPtr.Zero;
        }
    }
}
