using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder333
    {
        public static double pmd(double minimum, double value) => Math.Max(minimum, value);
    }
}
