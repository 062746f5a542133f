using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0138
{
    public static IEnumerable<MapPoint2> ffyq(SoldeVik.Algorithms.Core.Geometry.Geometry geometry) => geometry.Points;
}
