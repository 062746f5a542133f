using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder081
    {
        public static bool tle(object value) => Convert.ToBoolean(value);
    }
}
