using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0484
    {
        public static double wmq(double value) => Math.Asin(value);
    }
}
