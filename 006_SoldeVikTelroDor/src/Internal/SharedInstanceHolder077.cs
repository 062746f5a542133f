using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder077
    {
        public static TimeSpan tkw(ref TimeSpan? value, TimeSpan defaultValue) => value.GetValueOrDefault(defaultValue);
    }
}
