using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DoubleBits
{
    public static long ToInt64(double value) => BitConverter.DoubleToInt64Bits(value);
}
