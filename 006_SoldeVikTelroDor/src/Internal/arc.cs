namespace SoldeVik.TelroDor.Internal
{
    internal static class arc
    {
        public static void odb(PolygonBuilder builder, FillOptions2 options) => builder.Configure(options);
    }
}
