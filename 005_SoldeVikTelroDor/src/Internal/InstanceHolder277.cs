using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder277
{
    public static bool ebda(PolygonSetBuilder builder, IEnumerable<Polygon> polygons) => builder.AddPolygons(polygons);
}
