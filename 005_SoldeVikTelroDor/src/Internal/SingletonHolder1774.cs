using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1774
{
    public static void feyi(GeometryQueryOperation operation, IEnumerable<ScaledGeometryRecord<MapPoint2>> features) => operation.SetFeatures(features);
}
