using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Starts enumerating links.
/// </summary>
internal static class EnumeratorSource
{
    public static IEnumerator<Link2> fiis(IEnumerable<Link2> links) => links.GetEnumerator();
}
