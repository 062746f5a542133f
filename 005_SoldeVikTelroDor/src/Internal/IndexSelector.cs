using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class IndexSelector
{
    public static IEnumerable<int> Invoke(GroupingOptions options) => options.FieldIndexes;
}
