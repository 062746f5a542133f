using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3382
    {
        public static long spk(double value) => BitConverter.DoubleToInt64Bits(value);
    }
}
