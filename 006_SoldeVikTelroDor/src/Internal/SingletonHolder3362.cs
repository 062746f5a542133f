using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3362
    {
        public static int spg() => IntPtr.Size;
    }
}
