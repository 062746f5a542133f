using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeInt64Reader
{
    public static long Read(IntPtr pointer, int offset) => Marshal.ReadInt64(pointer, offset);
}
