using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A numbered sequence of names: the first and second text followed by 1 to count.
/// </summary>
internal static class InstanceHolder1064
{
    public static IEnumerable<string> epqx(string first, string second, int count) => Enumerable.Range(1, count).Select(i => string.Concat(first, second, i));
}
