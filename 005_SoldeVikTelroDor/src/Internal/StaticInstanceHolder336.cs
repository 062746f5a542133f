using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder336
{
    public static long cqvm(double value) => BitConverter.DoubleToInt64Bits(value);
}
