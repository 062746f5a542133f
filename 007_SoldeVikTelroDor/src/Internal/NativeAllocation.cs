using System;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeAllocation
{
    public static IntPtr Allocate(CallResult engine, int size) => engine.Allocate(size);
}
