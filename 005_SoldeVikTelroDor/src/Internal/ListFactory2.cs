using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a list of values.
/// </summary>
internal static class ListFactory2
{
    public static List<object> drve() => new List<object>();
}
