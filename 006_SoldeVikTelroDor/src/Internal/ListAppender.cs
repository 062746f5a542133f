using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ListAppender
    {
        public static void nzo(List<MapPoint> list, MapPoint point) => list.Add(point);
    }
}
