using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3444
    {
        public static IEnumerator<Point> GetEnumerator(IEnumerable<Point> items) => items.GetEnumerator();
    }
}
