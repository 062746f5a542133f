using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder093
    {
        public static int tmc(ref DateTime date) => date.Year;
    }
}
