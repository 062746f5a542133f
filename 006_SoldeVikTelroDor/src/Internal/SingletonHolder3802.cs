using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3802
    {
        public static bool ssq(Type left, Type right) => left == right;
    }
}
