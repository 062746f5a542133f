using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot087
{
    public static string coos(string separator, IEnumerable<string> values) => string.Join(separator, values);

    public static string Join(string separator, IEnumerable<string> values) => string.Join(separator, values);
}
