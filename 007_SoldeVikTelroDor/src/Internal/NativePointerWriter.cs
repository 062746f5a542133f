using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativePointerWriter
{
    public static void Write(IntPtr pointer, int offset, IntPtr value) => Marshal.WriteIntPtr(pointer, offset, value);
}
