using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ListSelector
{
    public static List<int> Invoke(GroupingOptions options) => options.ObjectIds;
}
