using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3662
    {
        public static long sro(IntPtr pointer, int offset) => Marshal.ReadInt64(pointer, offset);
    }
}
