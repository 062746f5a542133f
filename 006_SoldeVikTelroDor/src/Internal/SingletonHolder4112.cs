using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4112
    {
        public static IEnumerable<int> Range(int start, int count) => Enumerable.Range(start, count);
    }
}
