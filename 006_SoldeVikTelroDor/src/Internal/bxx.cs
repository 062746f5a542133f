using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bxx
    {
        public static void qqu(List<Coordinate> list, Coordinate item) => list.Add(item);
    }
}
