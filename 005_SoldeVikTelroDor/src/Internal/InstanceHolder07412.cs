namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07412
{
    public static string dtby() => nameof(MapLayerInfo.UnitDescription);
}
