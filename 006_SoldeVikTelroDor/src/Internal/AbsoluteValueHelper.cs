using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class AbsoluteValueHelper
    {
        public static double Abs(double value) => Math.Abs(value);
    }
}
