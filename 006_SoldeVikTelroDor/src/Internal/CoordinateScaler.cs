using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class CoordinateScaler
    {
        public static double nvc(double y, double x) => Math.Atan2(y, x);
    }
}
