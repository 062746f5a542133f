namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3934
    {
        public static PolygonShape xne(GeometryEncoder encoder, PolylineGeometry polygon) => encoder.Encode(polygon);
    }
}
