using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1953
    {
        public static string vik(string value, IFormatProvider provider) => value.ToString(provider);
    }
}
