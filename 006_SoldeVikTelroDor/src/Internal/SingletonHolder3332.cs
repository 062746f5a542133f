using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3332
    {
        public static void spa(IntPtr pointer, int value) => Marshal.WriteInt32(pointer, value);
    }
}
