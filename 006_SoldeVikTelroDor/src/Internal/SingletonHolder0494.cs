using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0494
    {
        public static double wms(double value) => Math.Tan(value);
    }
}
