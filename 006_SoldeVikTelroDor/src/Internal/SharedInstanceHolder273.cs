using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder273
    {
        public static double tzz(double version) => Math.Floor(version);
    }
}
