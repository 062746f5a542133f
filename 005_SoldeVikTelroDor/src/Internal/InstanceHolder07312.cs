namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07312
{
    public static string dtbw() => nameof(MapLayerInfo.SpatialReferenceText);
}
