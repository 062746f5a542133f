using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ListCounter2
    {
        public static int nzq(List<MapPoint> list) => list.Count;
    }
}
