using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bxv
    {
        public static List<Coordinate> qqq(int capacity) => new List<Coordinate>(capacity);
    }
}
