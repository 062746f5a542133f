namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2034
    {
        public static PolygonShape wyo() => new PolygonShape();
    }
}
