namespace SoldeVik.TelroDor.Internal
{
    internal static class aqg
    {
        public static void obi(PolylinePolygonBuilder builder, ToleranceOptions options) => builder.ApplySettings(options);
    }
}
