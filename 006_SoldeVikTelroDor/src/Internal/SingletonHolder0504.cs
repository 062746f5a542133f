using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0504
    {
        public static double wmu(double radians) => radians * 180.0 / Math.PI;
    }
}
