using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3522
    {
        public static IntPtr sqm(IntPtr pointer, int offset) => Marshal.ReadIntPtr(pointer, offset);
    }
}
