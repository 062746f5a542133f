using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3454
    {
        public static Point GetCurrent(IEnumerator<Point> enumerator) => enumerator.Current;
    }
}
