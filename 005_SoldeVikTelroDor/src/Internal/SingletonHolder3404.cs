using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3404
{
    public static void ffkw(AlignmentJob job, IEnumerable<GeometryRecord<Polyline2>> records) => job.SetItems(records);
}
