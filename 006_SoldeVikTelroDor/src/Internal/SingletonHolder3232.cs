using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3232
    {
        public static string sog(IntPtr pointer) => Marshal.PtrToStringAnsi(pointer);
    }
}
