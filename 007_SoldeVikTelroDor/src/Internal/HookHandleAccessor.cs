using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HookHandleAccessor
{
    public static IntPtr GetHandle(HookHandle handle) => handle.Handle;
}
