using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ValueSlot
{
    public static int GetOffset() => IntPtr.Size;
}
