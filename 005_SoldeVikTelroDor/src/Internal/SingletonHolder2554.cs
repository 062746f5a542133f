using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2554
{
    public static IEnumerator<Polyline2> ffei(IEnumerable<Polyline2> polylines) => polylines.GetEnumerator();
}
