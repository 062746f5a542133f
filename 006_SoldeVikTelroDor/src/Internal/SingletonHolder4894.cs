using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4894
    {
        public static Segment[] xuo(IEnumerator<Segment[]> enumerator) => enumerator.Current;
    }
}
