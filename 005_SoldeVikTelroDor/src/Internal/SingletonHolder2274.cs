using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2274
{
    public static MapPoint2 ffce(IEnumerator<MapPoint2> enumerator) => enumerator.Current;
}
