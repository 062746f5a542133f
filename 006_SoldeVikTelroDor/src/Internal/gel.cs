namespace SoldeVik.TelroDor.Internal
{
    internal static class gel
    {
        public static void zec(PolygonShape shape, Part[] part) => shape.AddPart(part);
    }
}
