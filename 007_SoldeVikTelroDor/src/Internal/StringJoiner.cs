using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class StringJoiner
{
    public static string erc(string separator, IEnumerable<string> values) => string.Join(separator, values);
}
