using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeTagWriter
{
    public static void Write(IntPtr pointer, int value) => Marshal.WriteInt32(pointer, value);
}
