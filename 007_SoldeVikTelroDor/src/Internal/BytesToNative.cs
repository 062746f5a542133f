using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal static class BytesToNative
{
    public static void Copy(byte[] source, int startIndex, IntPtr destination, int length) => Marshal.Copy(source, startIndex, destination, length);
}
