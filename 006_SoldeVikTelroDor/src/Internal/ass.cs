using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ass
    {
        public static List<Coordinate> ogh(CoordinateCollection collection) => collection.Coordinates;
    }
}
