using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3744
    {
        public static IEnumerator<PolylineGeometry> GetEnumerator(IEnumerable<PolylineGeometry> items) => items.GetEnumerator();
    }
}
