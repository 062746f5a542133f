namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4644
    {
        public static PositionedItem<PolylineGeometry> CreateItem(PolylineGeometry geometry, long position) => new PositionedItem<PolylineGeometry>(geometry, position);
    }
}
