using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3482
    {
        public static int sqe(IntPtr pointer) => Marshal.ReadInt32(pointer);
    }
}
