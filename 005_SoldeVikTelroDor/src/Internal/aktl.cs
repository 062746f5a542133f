using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class aktl
{
    public static IReadOnlyList<string> evmn(List<string> items) => items.AsReadOnly();
}
