using System;

namespace SoldeVik.TelroDor.Internal;

internal static class PointerOffset
{
    public static IntPtr Add(IntPtr pointer, int offset) => IntPtr.Add(pointer, offset);
}
