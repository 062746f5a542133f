using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ard
    {
        public static void odd(PolygonBuilder builder, List<MapPoint> points) => builder.ValidatePoints(points);
    }
}
