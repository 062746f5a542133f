using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3322
    {
        public static void soy(IntPtr pointer, int offset, byte value) => Marshal.WriteByte(pointer, offset, value);
    }
}
