using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bry
    {
        public static void qew(Dictionary<string, StyleSelector> styles, string id, StyleSelector selector) => styles[id] = selector;
    }
}
