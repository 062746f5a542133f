namespace SoldeVik.TelroDor.Internal
{
    internal static class fye
    {
        public static PolygonShape yro(Point[][] parts) => parts == null ? null : new PolygonShape(parts);
    }
}
