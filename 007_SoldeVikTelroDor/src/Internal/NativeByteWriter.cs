using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeByteWriter
{
    public static void Write(IntPtr pointer, int offset, byte value) => Marshal.WriteByte(pointer, offset, value);
}
