namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4144
    {
        public static PolygonShape xou(GeometryConverter converter) => converter.ReadShape();
    }
}
