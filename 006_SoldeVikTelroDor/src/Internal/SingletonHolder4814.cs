using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4814
    {
        public static List<PositionedItem<Point>> xty() => new List<PositionedItem<Point>>();
    }
}
