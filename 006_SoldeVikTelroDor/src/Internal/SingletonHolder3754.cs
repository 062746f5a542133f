using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3754
    {
        public static PolylineGeometry GetCurrent(IEnumerator<PolylineGeometry> enumerator) => enumerator.Current;
    }
}
