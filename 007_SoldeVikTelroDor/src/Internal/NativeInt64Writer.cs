using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeInt64Writer
{
    public static void Write(IntPtr pointer, int offset, long value) => Marshal.WriteInt64(pointer, offset, value);
}
