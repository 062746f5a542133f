using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3712
    {
        public static IntPtr sry(IntPtr pointer) => Marshal.ReadIntPtr(pointer);
    }
}
