using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativePointerOffsetReader
{
    public static IntPtr Read(IntPtr pointer, int offset) => Marshal.ReadIntPtr(pointer, offset);
}
