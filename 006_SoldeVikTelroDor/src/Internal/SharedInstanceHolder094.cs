using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder094
    {
        public static int tme(ref DateTime date) => date.Month;
    }
}
