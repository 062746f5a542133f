using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3072
    {
        public static Random sna(int seed) => new Random(seed);
    }
}
