using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3312
    {
        public static void sow(byte[] source, int startIndex, IntPtr destination, int length) => Marshal.Copy(source, startIndex, destination, length);
    }
}
