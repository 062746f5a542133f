using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder260
    {
        public static int tyz(string text, string value) => text.IndexOf(value, StringComparison.Ordinal);
    }
}
