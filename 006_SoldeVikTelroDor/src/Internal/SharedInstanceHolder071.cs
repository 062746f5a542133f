using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder071
    {
        public static string tkk(ref int value, string format, IFormatProvider provider) => value.ToString(format, provider);
    }
}
