using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativePointerReader
{
    public static IntPtr Read(IntPtr pointer) => Marshal.ReadIntPtr(pointer);
}
