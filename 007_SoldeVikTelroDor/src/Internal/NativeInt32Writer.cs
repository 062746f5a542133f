using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeInt32Writer
{
    public static void Write(IntPtr pointer, int offset, int value) => Marshal.WriteInt32(pointer, offset, value);
}
