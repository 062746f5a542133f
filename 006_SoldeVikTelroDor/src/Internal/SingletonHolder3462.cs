using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3462
    {
        public static void sqa(IntPtr source, byte[] destination, int startIndex, int length) => Marshal.Copy(source, destination, startIndex, length);
    }
}
