using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3212
    {
        public static bool soc(IntPtr left, IntPtr right) => left == right;
    }
}
