using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3372
    {
        public static void spi(IntPtr pointer, int offset, int value) => Marshal.WriteInt32(pointer, offset, value);
    }
}
