using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder183
{
    public static List<StyleSelector>.Enumerator fjhp(List<StyleSelector> list) => list.GetEnumerator();
}
