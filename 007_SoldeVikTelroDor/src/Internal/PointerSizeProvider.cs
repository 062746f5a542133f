using System;

namespace SoldeVik.TelroDor.Internal;

internal static class PointerSizeProvider
{
    public static int GetSize() => IntPtr.Size;
}
