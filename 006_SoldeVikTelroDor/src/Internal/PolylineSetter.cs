using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineSetter
    {
        public static void nzu(PolygonBuilderEx builder, List<MapPoint> points) => builder.AddPart(points);
    }
}
