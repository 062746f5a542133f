using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class caw
    {
        public static double qws(double value) => Math.Floor(value);
    }
}
