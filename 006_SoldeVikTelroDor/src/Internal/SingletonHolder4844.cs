namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4844
    {
        public static PositionedItem<Point> Create(Point item, long position) => new PositionedItem<Point>(item, position);
    }
}
