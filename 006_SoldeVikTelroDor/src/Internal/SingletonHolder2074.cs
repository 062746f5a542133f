namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2074
    {
        public static void wyw(PolylineGeometry polyline, Part[] part) => polyline.AddPart(part);
    }
}
