using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fyw
    {
        public static PolygonShape ysy(IEnumerator<PolygonShape> enumerator) => enumerator.Current;
    }
}
