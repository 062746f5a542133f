using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the areas to the outside centre lines job.
/// </summary>
internal static class SingletonHolder2944
{
    public static void AddPolygons(GeometryJob job, IEnumerable<Polyline2> areas) => job.SetSource(areas);
}
