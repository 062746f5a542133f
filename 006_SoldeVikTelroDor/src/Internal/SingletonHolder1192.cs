using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1192
    {
        public static DateTime Invoke(ref DateTime? value) => value.Value;
    }
}
