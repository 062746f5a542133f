using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class IntListOps
    {
        public static void nvq(List<int> list, int value) => list.Add(value);
    }
}
