using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder088
    {
        public static MapPoint Invoke(IEnumerator<MapPoint> enumerator) => enumerator.Current;
    }
}
