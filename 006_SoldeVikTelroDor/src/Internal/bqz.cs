using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bqz
    {
        public static Dictionary<string, StyleSelector> qcy() => new Dictionary<string, StyleSelector>();
    }
}
