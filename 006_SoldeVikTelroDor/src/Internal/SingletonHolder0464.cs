namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0464
    {
        public static PolygonMeasure wmm() => new PolygonMeasure();
    }
}
