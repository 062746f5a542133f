using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2902
    {
        public static double NextDouble(Random random) => random.NextDouble();
        public static double sls(Random random) => random.NextDouble();
    }
}
