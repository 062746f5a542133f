using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3412
    {
        public static void spq(IntPtr pointer, int offset, IntPtr value) => Marshal.WriteIntPtr(pointer, offset, value);
    }
}
