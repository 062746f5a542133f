namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder268
{
    public static PolygonSetBuilder ebci(ProgressCallbackOptional callback) => new PolygonSetBuilder(callback);
}
