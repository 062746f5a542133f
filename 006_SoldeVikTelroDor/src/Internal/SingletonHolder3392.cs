using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3392
    {
        public static void spm(IntPtr pointer, int offset, long value) => Marshal.WriteInt64(pointer, offset, value);
    }
}
