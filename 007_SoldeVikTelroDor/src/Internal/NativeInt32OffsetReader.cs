using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeInt32OffsetReader
{
    public static int Read(IntPtr pointer, int offset) => Marshal.ReadInt32(pointer, offset);
}
