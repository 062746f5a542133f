using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3442
    {
        public static byte spw(IntPtr pointer) => Marshal.ReadByte(pointer);
    }
}
