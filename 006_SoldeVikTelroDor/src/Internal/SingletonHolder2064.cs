namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2064
    {
        public static PolylineGeometry wyu() => new PolylineGeometry();
    }
}
