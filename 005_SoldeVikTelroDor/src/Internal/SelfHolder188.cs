using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder188
{
    public static List<SimpleData>.Enumerator fjhz(List<SimpleData> list) => list.GetEnumerator();
}
