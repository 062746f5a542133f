using System;

namespace SoldeVik.TelroDor.Internal;

internal static class LengthCalculator
{
    public static int Invoke(byte[] buffer, int offset) => BitConverter.ToInt32(buffer, offset);
}
