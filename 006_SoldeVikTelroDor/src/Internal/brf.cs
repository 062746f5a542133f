using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class brf
    {
        public static byte qdk(double value) => Convert.ToByte(value);
    }
}
