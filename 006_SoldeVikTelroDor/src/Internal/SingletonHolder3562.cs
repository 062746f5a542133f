using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3562
    {
        public static int squ(IntPtr pointer, int offset) => Marshal.ReadInt32(pointer, offset);
    }
}
