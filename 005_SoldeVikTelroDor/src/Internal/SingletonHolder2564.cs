using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2564
{
    public static Polyline2 ffek(IEnumerator<Polyline2> enumerator) => enumerator.Current;
}
