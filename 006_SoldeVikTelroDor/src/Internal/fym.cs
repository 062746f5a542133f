using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fym
    {
        public static IEnumerator<PolygonShape> yse(IEnumerable<PolygonShape> items) => items.GetEnumerator();
    }
}
