using System;

namespace SoldeVik.TelroDor.Internal;

internal static class Int64Bits
{
    public static double ToDouble(long value) => BitConverter.Int64BitsToDouble(value);
}
