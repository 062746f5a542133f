using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fqt
    {
        public static List<int> ycs(int capacity) => new List<int>(capacity);
    }
}
