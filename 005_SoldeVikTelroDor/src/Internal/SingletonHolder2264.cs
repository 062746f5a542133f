using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2264
{
    public static IEnumerator<MapPoint2> ffcc(IEnumerable<MapPoint2> points) => points.GetEnumerator();
}
