using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder191
{
    public static bool fjif(ref List<SimpleData>.Enumerator enumerator) => enumerator.MoveNext();
}
