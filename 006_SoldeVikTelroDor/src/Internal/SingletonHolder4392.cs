using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4392
    {
        public static long sxe(ref IntPtr pointer) => pointer.ToInt64();
    }
}
