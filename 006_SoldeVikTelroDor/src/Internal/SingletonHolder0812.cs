using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0812
    {
        public static bool rvp(string text, string prefix) => text.StartsWith(prefix, StringComparison.Ordinal);
    }
}
