using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2382
    {
        public static Random shs() => new Random();
    }
}
