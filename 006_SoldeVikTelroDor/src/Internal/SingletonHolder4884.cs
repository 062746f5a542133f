using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4884
    {
        public static IEnumerator<Segment[]> xum(IEnumerable<Segment[]> parts) => parts.GetEnumerator();
    }
}
