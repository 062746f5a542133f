using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3452
    {
        public static byte spy(IntPtr pointer, int offset) => Marshal.ReadByte(pointer, offset);
    }
}
