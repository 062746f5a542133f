using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder29612
{
    public static int dyfa(List<int> list, int index) => list[index];
}
