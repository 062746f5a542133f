using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeToBytes
{
    public static void Copy(IntPtr source, byte[] destination, int startIndex, int length) => Marshal.Copy(source, destination, startIndex, length);
}
