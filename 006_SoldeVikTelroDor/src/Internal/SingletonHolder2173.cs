using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2173
    {
        public static string vkc(IFormatProvider provider, string format, object arg0, object arg1, object arg2) => string.Format(provider, format, arg0, arg1, arg2);
    }
}
