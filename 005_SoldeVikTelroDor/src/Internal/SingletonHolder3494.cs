using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3494
{
    public static IEnumerable<GeometryRecord<Polyline2>> fflo(AlignmentJob job) => job.GetResult();
}
