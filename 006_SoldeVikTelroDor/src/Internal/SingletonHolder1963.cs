using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1963
    {
        public static List<Coordinate>.Enumerator vim(List<Coordinate> list) => list.GetEnumerator();
    }
}
