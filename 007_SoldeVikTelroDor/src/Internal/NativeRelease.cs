using System;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeRelease
{
    public static void Free(CallResult engine, IntPtr pointer) => engine.Free(pointer);
}
