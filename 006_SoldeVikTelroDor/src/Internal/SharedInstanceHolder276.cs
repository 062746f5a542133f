using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder276
    {
        public static bool uaf(object value) => Convert.IsDBNull(value);
    }
}
