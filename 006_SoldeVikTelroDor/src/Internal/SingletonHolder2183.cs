using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2183
    {
        public static void vke(CoordinateCollection collection, List<Coordinate> coordinates) => collection.Coordinates = coordinates;
    }
}
