using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1162
    {
        public static DateTime Invoke(ref DateTime? value) => value.GetValueOrDefault();
    }
}
