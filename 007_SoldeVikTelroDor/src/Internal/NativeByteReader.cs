using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeByteReader
{
    public static byte Read(IntPtr pointer) => Marshal.ReadByte(pointer);
}
