using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeInt32Reader
{
    public static int Read(IntPtr pointer) => Marshal.ReadInt32(pointer);
}
