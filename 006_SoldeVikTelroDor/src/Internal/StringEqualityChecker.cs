using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringEqualityChecker
    {
        public static bool ngt(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }
}
