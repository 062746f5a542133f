using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder410
{
    public static IEnumerable<int> crbe(int start, int count) => Enumerable.Range(start, count);
}
