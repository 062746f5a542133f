using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3632
    {
        public static bool sri(IntPtr left, IntPtr right) => left != right;
    }
}
