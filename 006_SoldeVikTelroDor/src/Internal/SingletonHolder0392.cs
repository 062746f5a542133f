using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0392
    {
        public static double rsj(double value) => Math.Sqrt(value);
    }
}
