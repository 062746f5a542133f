using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointListClear
    {
        public static void nzw(List<MapPoint> list) => list.TrimExcess();
    }
}
