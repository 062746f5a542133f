using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A point list as a sequence.
/// </summary>
internal static class InstanceHolder4446
{
    public static IEnumerable<MapPoint> fhfu(MapPoint[] points) => points;
}
