using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder29912
{
    public static int dyfg(List<int> list) => list.Count;
}
