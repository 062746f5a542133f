using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder248
    {
        public static double Floor(double value) => Math.Floor(value);
    }
}
