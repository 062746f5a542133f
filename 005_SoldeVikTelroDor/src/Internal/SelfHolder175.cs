using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder175
{
    public static void fjgz(List<SimpleData> list, SimpleData item) => list.Add(item);
}
