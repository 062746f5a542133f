using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointListGet
    {
        public static MapPoint nzs(List<MapPoint> list, int index) => list[index];
    }
}
