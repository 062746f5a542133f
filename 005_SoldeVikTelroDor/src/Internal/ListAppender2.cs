using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends values to a list.
/// </summary>
internal static class ListAppender2
{
    public static void drvi(List<object> list, IEnumerable<object> values) => list.AddRange(values);
}
