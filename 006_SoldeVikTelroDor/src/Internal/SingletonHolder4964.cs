namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4964
    {
        public static void xvc(PositionedItem<PolylineGeometry> item, ref PolylineGeometry polyline, ref long id) => item.Deconstruct(out polyline, out id);
    }
}
