namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder276
{
    public static void ebcy(PolygonSetBuilder builder, ExtentSettings2 settings) => builder.SetExtent(settings);
}
