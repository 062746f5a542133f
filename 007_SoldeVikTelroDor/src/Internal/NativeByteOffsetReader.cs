using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeByteOffsetReader
{
    public static byte Read(IntPtr pointer, int offset) => Marshal.ReadByte(pointer, offset);
}
