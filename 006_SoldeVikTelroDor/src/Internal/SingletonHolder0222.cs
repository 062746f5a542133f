using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0222
    {
        public static double rrb(double value) => Math.Sin(value);
    }
}
