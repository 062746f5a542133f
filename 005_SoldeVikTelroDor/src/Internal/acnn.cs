using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of a multipatch.
/// </summary>
internal static class acnn
{
    public static IEnumerable<MapPoint> efao(Multipatch multipatch) => multipatch.Points;
}
