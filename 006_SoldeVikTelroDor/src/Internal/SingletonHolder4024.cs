namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4024
    {
        public static PolylineGeometry xnw(GeometryCodec4 codec) => codec.ReadGeometry();
    }
}
