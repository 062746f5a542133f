namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4874
    {
        public static PolylineGeometry CreatePolyline(Part[] part) => new PolylineGeometry(part);
    }
}
