using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1114
{
    public static IReadOnlyList<Segment2[]> fetg(Polyline2 polyline) => polyline.Parts;
}
