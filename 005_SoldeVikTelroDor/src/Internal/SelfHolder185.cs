using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder185
{
    public static bool fjht(ref List<StyleSelector>.Enumerator enumerator) => enumerator.MoveNext();
}
