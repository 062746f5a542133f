using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0232
    {
        public static double rrd(double value) => Math.Cos(value);
    }
}
