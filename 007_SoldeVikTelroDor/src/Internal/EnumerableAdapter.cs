using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class EnumerableAdapter
{
    public static IEnumerator eoe(IEnumerable<ResourceSession> items) => items.GetEnumerator();
}
